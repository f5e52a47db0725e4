/*
 * Keeps two editable lists of condition rows, one for BackToAssistant and one for
 * BackToAddAssistant, and stores each in its own XML file under SystemConfig.TBUserSettingsFile.
 * The constructor fills both lists with default rows, then reads each saved file and passes it
 * with the matching list to RestoreConfigCondition from the base class. SaveConditions writes both
 * lists to the same two paths that loading reads. GetConditions and GetAddtionalConditions turn a
 * list into ConditionData objects through ConditionDataHelper.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using CppBllWrapper;
using SELREREX.Utility.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Common;
using GalaSoft.MvvmLight.CommandWpf;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class CoverAssistantSettingViewModel : BaseConditionDataViewModel
    {
        #region 条件列表       

        /// <summary>
        /// The field initializer creates this list before the constructor body runs, so InitData
        /// can add to it straight away.
        /// </summary>
        ObservableCollection<ConditionDataEntity> conditionList = new ObservableCollection<ConditionDataEntity>();
        /// <summary>
        /// 条件列表
        /// </summary>
        public ObservableCollection<ConditionDataEntity> ConditionList
        {
            get { return conditionList; }
            set
            {
                conditionList = value;
                RaisePropertyChanged("ConditionList");
            }
        }



        ObservableCollection<ConditionDataEntity> additionalConditionList = new ObservableCollection<ConditionDataEntity>();
        /// <summary>
        /// 附加条件列表
        /// </summary>
        public ObservableCollection<ConditionDataEntity> AdditionalConditionList
        {
            get { return additionalConditionList; }
            set
            {
                additionalConditionList = value;
                RaisePropertyChanged("AdditionalConditionList");
            }
        }
        #endregion


        #region 属性区域

        /// <summary>
        /// 自动补单条件文件存储路径
        /// </summary>
        string conditionListFile = string.Format("{0}\\Conditions.XML", SystemConfig.TBUserSettingsFile);
        /// <summary>
        /// 自动补单附加条件文件存储路径
        /// </summary>
        string addConditionListFile = string.Format("{0}\\AddConditions.XML", SystemConfig.TBUserSettingsFile);

        #endregion

        #region 构造函数

        /// <summary>
        ///  构造函数
        /// </summary>
        public CoverAssistantSettingViewModel()
        {
            // The default rows are added first, so RestoreConfigCondition receives the populated
            // lists and can apply the saved settings onto them, as on the trigger screen.
            InitData();
            LoadConditions();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        void InitData()
        {
            var templist = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.BackToAssistant);
            // All serves as a loop here: the lambda returns true for every row, so All never stops
            // early and each default row is added; returning false would end the adds at that row.
            templist.All(i =>
            {
                ConditionList.Add(i);
                return true;
            });

            templist = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.BackToAddAssistant);
            templist.All(i =>
            {
                AdditionalConditionList.Add(i);
                return true;
            });
        }

        /// <summary>
        /// 获取自动补单条件
        /// </summary>
        public List<ConditionData> GetConditions()
        {
            List<ConditionData> conditions = new List<ConditionData>();
            // This reads the live ConditionList rather than the saved file, so unsaved edits are
            // what the helper receives; the additional list is handled the same way with
            // BackToAddAssistant.
            var tempEntities = ConditionDataHelper.GetConditionDataList(ConditionList, ConditionCategory.BackToAssistant);

            conditions = ConditionDataHelper.CoverToConditionDataList(tempEntities);

            return conditions;
        }

        /// <summary>
        /// 获取自动补单附加条件
        /// </summary>
        public List<ConditionData> GetAddtionalConditions()
        {
            List<ConditionData> conditions = new List<ConditionData>();
            var tempEntities = ConditionDataHelper.GetConditionDataList(AdditionalConditionList, ConditionCategory.BackToAddAssistant);

            conditions = ConditionDataHelper.CoverToConditionDataList(tempEntities);

            return conditions;
        }
        #endregion


        #region 方法区域
        /// <summary>
        /// 加载所有条件
        /// </summary>
        void LoadConditions()
        {
            //如果没有配置文件就用默认的数据
            ObservableCollection<ConditionDataEntity> tempdata;

            // tempdata is passed on without a null check, so how a missing or unreadable file is
            // treated is left to Serializer and RestoreConfigCondition.
            tempdata = Serializer.XmlDeserializerFromFile<ObservableCollection<ConditionDataEntity>>(conditionListFile);
            // This passes the backing field, which is the same object as ConditionList unless the
            // setter has replaced it.
            RestoreConfigCondition(conditionList, tempdata);

            tempdata = Serializer.XmlDeserializerFromFile<ObservableCollection<ConditionDataEntity>>(addConditionListFile);
            RestoreConfigCondition(additionalConditionList, tempdata);
        }

        /// <summary>
        /// 保存所有条件
        /// </summary>
        public void SaveConditions()
        {
            // Writes to the same paths LoadConditions reads, so saved rows are restored the next
            // time this view model is constructed; the properties are used here, so a list swapped
            // in through a setter is what gets saved.
            Serializer.XmlSerializerToFile(ConditionList, conditionListFile);
            Serializer.XmlSerializerToFile(AdditionalConditionList, addConditionListFile);
        }
        #endregion


    }
}
