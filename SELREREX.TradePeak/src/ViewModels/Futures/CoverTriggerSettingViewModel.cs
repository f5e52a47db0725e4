/*
 * Manages the trigger and trigger-additional condition lists for the BackTrigger and
 * BackTriggerAdditional categories, each stored in its own XML file under
 * SystemConfig.TBUserSettingsFile. Construction first adds the default rows, then reads both files
 * and lets the base class method RestoreConfigCondition apply them to the filled lists.
 * SaveTriggerConditions writes the lists back to those files. The two Get methods turn the current
 * rows into ConditionData objects through ConditionDataHelper.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

using CppBllWrapper;
using SELREREX.Utility.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Common;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class CoverTriggerSettingViewModel : BaseConditionDataViewModel
    {
        #region 条件列表

        /// <summary>
        /// 触发条件列表
        /// </summary>
        ObservableCollection<ConditionDataEntity> triggerConditionList = new ObservableCollection<ConditionDataEntity>();
        public ObservableCollection<ConditionDataEntity> TriggerConditionList
        {
            get { return triggerConditionList; }
            set
            {
                triggerConditionList = value;
                // The string must stay equal to the property name for bound views to pick up a
                // replaced list.
                RaisePropertyChanged("TriggerConditionList");
            }
        }


        /// <summary>
        /// 触发附加条件列表
        /// </summary>
        ObservableCollection<ConditionDataEntity> triggerAdditionalConditionList = new ObservableCollection<ConditionDataEntity>();
        public ObservableCollection<ConditionDataEntity> TriggerAdditionalConditionList
        {
            get { return triggerAdditionalConditionList; }
            set
            {
                triggerAdditionalConditionList = value;
                RaisePropertyChanged("TriggerAdditionalConditionList");
            }
        }
        #endregion

        #region 属性区域

        /// <summary>
        /// 触发条件文件存储路径
        /// </summary>
        string conditionTriggerListFile = string.Format("{0}\\TriggerConditions.XML", SystemConfig.TBUserSettingsFile);
        /// <summary>
        /// 触发附加条件文件存储路径
        /// </summary>
        string addTriggerConditionListFile = string.Format("{0}\\AddTriggerConditions.XML", SystemConfig.TBUserSettingsFile);
        #endregion

        #region 构造函数
        /// <summary>
        ///  构造函数
        /// </summary>
        public CoverTriggerSettingViewModel()
        {
            // The defaults have to be in place before LoadConditions runs; with the two calls
            // swapped, RestoreConfigCondition would be handed two empty lists.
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
            var tempdata = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.BackTrigger);
            foreach (ConditionDataEntity entity in tempdata)
            {
                // Each Add raises CollectionChanged on the ObservableCollection, so a view already
                // bound would see rows appear one at a time; here it runs inside the constructor,
                // before any binding exists.
                triggerConditionList.Add(entity);
            }

            tempdata = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.BackTriggerAdditional);
            foreach (ConditionDataEntity entity in tempdata)
            {
                triggerAdditionalConditionList.Add(entity);
            }
        }
        /// <summary>
        /// 获取触发条件
        /// </summary>
        public List<ConditionData> GetTriggerConditions()
        {
            // This uses the live list, not the file, so edits not yet saved are included in what
            // the helper receives.
            var tempEntities = ConditionDataHelper.GetConditionDataList(this.TriggerConditionList, ConditionCategory.BackTrigger);

            List<ConditionData> conditions = new List<ConditionData>();
            conditions = ConditionDataHelper.CoverToConditionDataList(tempEntities);

            return conditions;
        }

        /// <summary>
        /// 获取触发附加条件
        /// </summary>
        public List<ConditionData> GetTriggerAddtionalConditions()
        {
            // This works the same way as GetTriggerConditions but uses the additional list and the
            // BackTriggerAdditional category.
            var tempEntities = ConditionDataHelper.GetConditionDataList(TriggerAdditionalConditionList, ConditionCategory.BackTriggerAdditional);

            List<ConditionData> conditions = new List<ConditionData>();
            conditions = ConditionDataHelper.CoverToConditionDataList(tempEntities);

            return conditions;
        }
        #endregion


        #region 方法区域

        void LoadConditions()
        {
            //如果没有配置文件就用默认的数据
            ObservableCollection<ConditionDataEntity> tempdata;
            // There is no null check before RestoreConfigCondition, so the handling of a missing
            // file rests with Serializer and that base method.
            tempdata = Serializer.XmlDeserializerFromFile<ObservableCollection<ConditionDataEntity>>(conditionTriggerListFile);
            RestoreConfigCondition(triggerConditionList, tempdata);

            tempdata = Serializer.XmlDeserializerFromFile<ObservableCollection<ConditionDataEntity>>(addTriggerConditionListFile);
            RestoreConfigCondition(triggerAdditionalConditionList, tempdata);
        }

        /// <summary>
        /// 保存所有条件
        /// </summary>
        public void SaveTriggerConditions()
        {
            // The paths match the ones LoadConditions reads, so whatever is saved here is restored
            // on the next construction.
            Serializer.XmlSerializerToFile(TriggerConditionList, conditionTriggerListFile);
            Serializer.XmlSerializerToFile(TriggerAdditionalConditionList, addTriggerConditionListFile);
        }
        #endregion
    }
}
