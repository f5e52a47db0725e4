/*
 * Keeps the open and cover trading conditions of one trade mode, each split into a main list and
 * an additional list, plus the mode's PoModeSetting. Every piece is stored in its own XML file
 * under a per-mode folder, so setting SelectedMode changes every path and queues LoadConditions to
 * refill the four lists in place. The four lists are also filled by AddSelectedCondList and
 * emptied by the delete command. After a list, a checkbox or a PoModeSetting property changes,
 * RaiseModeDescription refreshes the summary texts. SaveModeConditions writes all five files back,
 * and the Get* methods turn the lists into ConditionData for placing orders.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight.Command;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.Utility;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class TradeModeSettingViewModel : BaseConditionDataViewModel
    {
        /// <summary>
        /// Part of every settings path below, so it decides which mode folder is read and written.
        /// </summary>
        private ModeSettingIDs selectedMode;
        private PoModeSetting poModeSetting;

        /// <summary>
        /// Resolves to "{TBUserSettingsFile}\{SelectedMode}\PoModeSetting.XML". string.Format
        /// writes the enum by its member name, so each mode gets its own subfolder holding the same
        /// five file names.
        /// </summary>
        private string PoModeSettingFile
        {
            get { return string.Format("{0}\\{1}\\PoModeSetting.XML", SystemConfig.TBUserSettingsFile, SelectedMode); }
        }
        private string ConditionOpenListFile
        {
            get { return string.Format("{0}\\{1}\\OpenConditions.XML", SystemConfig.TBUserSettingsFile, SelectedMode); }
        }
        private string AddOpenConditionListFile
        {
            get { return string.Format("{0}\\{1}\\AddOpenConditions.XML", SystemConfig.TBUserSettingsFile, SelectedMode); }
        }
        private string ConditionCoverListFile
        {
            get { return string.Format("{0}\\{1}\\CoverConditions.XML", SystemConfig.TBUserSettingsFile, SelectedMode); }
        }

        private string AddCoverConditionListFile
        {
            get { return string.Format("{0}\\{1}\\AddCoverConditions.XML", SystemConfig.TBUserSettingsFile, SelectedMode); }
        }

        #region 公共属性

        /// <summary>
        /// These four collections are only ever cleared and refilled by LoadConditions, never
        /// replaced, so controls bound to them stay attached across mode changes.
        /// </summary>
        private ObservableCollection<ConditionDataEntity> openConditionList = new ObservableCollection<ConditionDataEntity>();
        private ObservableCollection<ConditionDataEntity> additionalOpenConditionList = new ObservableCollection<ConditionDataEntity>();
        private ObservableCollection<ConditionDataEntity> coverConditionList = new ObservableCollection<ConditionDataEntity>();
        private ObservableCollection<ConditionDataEntity> additionalCoverConditionList = new ObservableCollection<ConditionDataEntity>();

        /// <summary>
        /// 开仓条件列表
        /// </summary>
        public ObservableCollection<ConditionDataEntity> OpenConditionList
        {
            get { return openConditionList; }
            set
            {
                openConditionList = value;
                RaisePropertyChanged("OpenConditionList");
            }
        }

        /// <summary>
        /// 辅助开仓条件列表
        /// </summary>
        public ObservableCollection<ConditionDataEntity> AdditionalOpenConditionList
        {
            get { return additionalOpenConditionList; }
            set
            {
                additionalOpenConditionList = value;
                RaisePropertyChanged("AdditionalOpenConditionList");
            }
        }

        /// <summary>
        /// 平仓条件列表
        /// </summary>
        public ObservableCollection<ConditionDataEntity> CoverConditionList
        {
            get { return coverConditionList; }
            set
            {
                coverConditionList = value;
                RaisePropertyChanged("CoverConditionList");
            }
        }

        /// <summary>
        /// 辅助平仓条件列表
        /// </summary>
        public ObservableCollection<ConditionDataEntity> AdditionalCoverConditionList
        {
            get { return additionalCoverConditionList; }
            set
            {
                additionalCoverConditionList = value;
                RaisePropertyChanged("AdditionalCoverConditionList");
            }
        }
        /// <summary>
        /// 开、平仓任务设置
        /// </summary>
        public PoModeSetting PoModeSetting
        {
            // Lazily creates a default setting on first read and subscribes to it, so
            // ModeDescription and the count texts can read it before any file has loaded.
            get { if (poModeSetting == null) { poModeSetting = new PoModeSetting(); AttachPoModeSettingEvent(poModeSetting); } return poModeSetting; }
            set
            {
                poModeSetting = value;
                RaisePropertyChanged("PoModeSetting");
                // Subscribes to the new instance so that edits made to it keep refreshing the
                // summary texts.
                AttachPoModeSettingEvent(poModeSetting);
            }

        }

        /// <summary>
        /// 当前模式
        /// </summary>
        public ModeSettingIDs SelectedMode
        {
            get { return selectedMode; }
            set
            {
                selectedMode = value;
                RaisePropertyChanged("SelectedMode");

                // LoadConditions is queued on the UI dispatcher rather than called here, so the
                // reload runs after the current UI work and changes the bound collections on the
                // UI thread.
                Task.Run(() =>
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(LoadConditions));
                });
            }
        }

        /// <summary>
        /// 交易模式开平仓描述
        /// </summary>
        public string ModeDescription
        {
            // Example: with open enabled, OpenDirect BUY and cover enabled, the text is "买入开仓 ->
            // 平仓". With only cover enabled it is "触发平仓", and with neither it is empty.
            get
            {
                string description = string.Empty;
                if (PoModeSetting.EnableOpenCondition)
                {
                    description = (PoModeSetting.OpenDirect == Direct.BUY ? "买入" : "卖出") + "开仓";
                    if (PoModeSetting.EnableCoverCondition)
                    {
                        description = description + " -> 平仓";
                    }
                }
                else if (PoModeSetting.EnableCoverCondition)
                {
                    description = "触发平仓";
                }
                return description;
            }
        }

        /// <summary>
        /// 开仓条件条数
        /// </summary>
        public string OpenCondText
        {
            get
            {
                int count = 0;
                // Counts the checked entries of both open lists. The lambda always returns true,
                // so All visits every item and serves only as a loop. When open is disabled the
                // count stays 0.
                if (PoModeSetting.EnableOpenCondition)
                {
                    OpenConditionList.All(i =>
                    {
                        if (i.IsChecked) count++;
                        return true;
                    });
                    AdditionalOpenConditionList.All(i =>
                    {
                        if (i.IsChecked) count++;
                        return true;
                    });
                }
                return string.Format("开仓条件 ({0})", count);
            }
        }

        /// <summary>
        /// 平仓条件条数
        /// </summary>
        public string CoverCondText
        {
            get
            {
                int count = 0;
                // Same counting as OpenCondText, over the two cover lists, gated by
                // EnableCoverCondition.
                if (PoModeSetting.EnableCoverCondition)
                {
                    CoverConditionList.All(i =>
                    {
                        if (i.IsChecked) count++;
                        return true;
                    });
                    AdditionalCoverConditionList.All(i =>
                    {
                        if (i.IsChecked) count++;
                        return true;
                    });
                }
                return string.Format("平仓条件 ({0})", count);
            }
        }

        #endregion

        public TradeModeSettingViewModel()
        {
            // Queues the initial load from the files of the default SelectedMode onto the UI
            // dispatcher.
            Task.Run(
            () =>
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(LoadConditions));
            });
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        /// <summary>
        /// 添加了选中的条件
        /// </summary>
        /// <param name="condList">条件列表</param>
        /// <param name="condCategory">条件分类</param>
        public void AddSelectedCondList(List<ConditionDataEntity> condList, ConditionCategory condCategory)
        {
            if (condList == null)
                return;

            ObservableCollection<ConditionDataEntity> selectCondlist = null;
            // The category chooses the target list. Any other category leaves it null, and the
            // method returns without adding anything.
            switch (condCategory)
            {
                case ConditionCategory.CoverPriceAttribute:
                    selectCondlist = CoverConditionList;
                    break;
                case ConditionCategory.CoverAdditionalAttribute:
                    selectCondlist = AdditionalCoverConditionList;
                    break;
                case ConditionCategory.OpenPriceAttribute:
                    selectCondlist = OpenConditionList;
                    break;
                case ConditionCategory.OpenAdditionalAttribute:
                    selectCondlist = AdditionalOpenConditionList;
                    break;
            }

            if (selectCondlist == null)
                return;

            foreach (var condEntity in condList)
            {
                // Only entries that are both enabled and checked are taken. An entry whose
                // ConditionId is already in the target list is skipped, so adding the same
                // selection twice creates no duplicates.
                if (condEntity.IsEnabled && condEntity.IsChecked)
                {
                    var isContain = false;
                    foreach (var selEntity in selectCondlist)
                    {
                        if (selEntity.ConditionId == condEntity.ConditionId)
                            isContain = true;
                    }
                    if (!isContain)
                    {
                        // The passed entity itself goes into the list, marked deletable.
                        condEntity.CanDelete = true;
                        selectCondlist.Add(condEntity);
                    }
                }
            }
            RaiseModeDescription();
        }

        /// <summary>
        /// 获取开仓条件
        /// </summary>
        /// <returns></returns>
        public List<ConditionData> GetOpenConditions()
        {
            List<ConditionData> condDataList = null;
            // When the open side is disabled, a new empty list is returned, so callers get no open
            // conditions no matter what the lists hold.
            if (PoModeSetting.EnableOpenCondition)
            {
                var condEntityList = ConditionDataHelper.GetConditionDataList(openConditionList, ConditionCategory.OpenPriceAttribute);
                condDataList = ConditionDataHelper.CoverToConditionDataList(condEntityList);
            }
            else
                condDataList = new List<ConditionData>();
            return condDataList;
        }

        /// <summary>
        /// 获取开仓辅助指标
        /// </summary>
        /// <returns></returns>
        public List<ConditionData> GetOpenAddtionalConditions()
        {
            List<ConditionData> condDataList = null;
            if (PoModeSetting.EnableOpenCondition)
            {
                var condEntityList = ConditionDataHelper.GetConditionDataList(additionalOpenConditionList, ConditionCategory.OpenAdditionalAttribute);
                condDataList = ConditionDataHelper.CoverToConditionDataList(condEntityList);
            }
            else
                condDataList = new List<ConditionData>();
            return condDataList;
        }

        /// <summary>
        /// 获取平仓条件
        /// </summary>
        /// <returns></returns>
        public List<ConditionData> GetCoverConditions()
        {
            List<ConditionData> condDataList = null;
            if (PoModeSetting.EnableCoverCondition)
            {
                var condEntityList = ConditionDataHelper.GetConditionDataList(coverConditionList, ConditionCategory.CoverPriceAttribute);
                condDataList = ConditionDataHelper.CoverToConditionDataList(condEntityList);
            }
            else
                condDataList = new List<ConditionData>();
            return condDataList;
        }

        /// <summary>
        /// 获取平仓辅助指标
        /// </summary>
        /// <returns></returns>
        public List<ConditionData> GetCoverAddtionalConditions()
        {
            List<ConditionData> condDataList = null;
            if (PoModeSetting.EnableCoverCondition)
            {
                var condEntityList = ConditionDataHelper.GetConditionDataList(additionalCoverConditionList, ConditionCategory.CoverAdditionalAttribute);
                condDataList = ConditionDataHelper.CoverToConditionDataList(condEntityList);
            }
            else
                condDataList = new List<ConditionData>();
            return condDataList;
        }

        /// <summary>
        /// 加载条件信息集
        /// </summary>
        private void LoadConditions()
        {
            // Empties the lists before reading, so a missing or unreadable file leaves that list
            // empty and no entries from the previous mode remain.
            openConditionList.Clear();
            additionalOpenConditionList.Clear();
            coverConditionList.Clear();
            additionalCoverConditionList.Clear();

            var poModeSetting = Serializer.XmlDeserializerFromFile<PoModeSetting>(PoModeSettingFile);
            // A null result leaves the current PoModeSetting as it is. Otherwise the property
            // setter raises its change and subscribes to the loaded instance.
            if (poModeSetting != null)
                PoModeSetting = poModeSetting;

            var openList = Serializer.XmlDeserializerFromFile<ObservableCollection<ConditionDataEntity>>(ConditionOpenListFile);
            if (openList != null)
            {
                foreach (var item in openList)
                {
                    openConditionList.Add(item);
                }
            }

            var openAddlist = Serializer.XmlDeserializerFromFile<ObservableCollection<ConditionDataEntity>>(AddOpenConditionListFile);
            if (openAddlist != null)
            {
                foreach (var item in openAddlist)
                {
                    additionalOpenConditionList.Add(item);
                }
            }

            var coverlist = Serializer.XmlDeserializerFromFile<ObservableCollection<ConditionDataEntity>>(ConditionCoverListFile);
            if (coverlist != null)
            {
                foreach (var item in coverlist)
                {
                    coverConditionList.Add(item);
                }
            }

            var coverAdditionList = Serializer.XmlDeserializerFromFile<ObservableCollection<ConditionDataEntity>>(AddCoverConditionListFile);
            if (coverAdditionList != null)
            {
                foreach (var item in coverAdditionList)
                {
                    additionalCoverConditionList.Add(item);
                }
            }
            RaiseModeDescription();
        }

        /// <summary>
        /// 保存模式交易条件
        /// </summary>
        public void SaveModeConditions()
        {
            // Writes the backing field, not the property, so the lazy default is not created here.
            // Files go into the folder of the current SelectedMode.
            Serializer.XmlSerializerToFile(poModeSetting, PoModeSettingFile);
            Serializer.XmlSerializerToFile(openConditionList, ConditionOpenListFile);
            Serializer.XmlSerializerToFile(additionalOpenConditionList, AddOpenConditionListFile);
            Serializer.XmlSerializerToFile(coverConditionList, ConditionCoverListFile);
            Serializer.XmlSerializerToFile(additionalCoverConditionList, AddCoverConditionListFile);
        }

        /// <summary>
        /// 将所选条件从选中列表中移除
        /// </summary>
        /// <param name="conditionList"></param>
        /// <param name="condEntity"></param>
        private void RemoveConditionDataEntity(ObservableCollection<ConditionDataEntity> conditionList, ConditionDataEntity condEntity)
        {
            // Matches by reference rather than by ConditionId and removes only the first match. An
            // entity not found leaves the list untouched.
            for (int i = 0; i < conditionList.Count; i++)
            {
                if (ReferenceEquals(condEntity, conditionList[i]))
                {
                    conditionList.Remove(conditionList[i]);
                    return;
                }
            }
        }

        /// <summary>
        /// 附加交易模式的条件改变的事件
        /// </summary>
        /// <param name="poModeSetting"></param>
        private void AttachPoModeSettingEvent(PoModeSetting poModeSetting)
        {
            if (poModeSetting == null) return;

            // Removing before adding keeps a single subscription when the same instance passes
            // through here more than once.
            poModeSetting.PropertyChanged -= PoModeSetting_PropertyChanged;
            poModeSetting.PropertyChanged += PoModeSetting_PropertyChanged;
        }

        /// <summary>
        /// 模式交易更新后更新策略描述
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PoModeSetting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseModeDescription();
        }

        /// <summary>
        /// 更新交易描述
        /// </summary>
        private void RaiseModeDescription()
        {
            RaisePropertyChanged("ModeDescription");
            RaisePropertyChanged("OpenCondText");
            RaisePropertyChanged("CoverCondText");
        }

        #region 重写基类事件

        protected override void DelConditionCmdExecute(ConditionDataEntity condEntity)
        {
            if (condEntity == null)
                return;

            // The entity may sit in any of the four lists, so each one is tried.
            RemoveConditionDataEntity(OpenConditionList, condEntity);
            RemoveConditionDataEntity(AdditionalOpenConditionList, condEntity);
            RemoveConditionDataEntity(CoverConditionList, condEntity);
            RemoveConditionDataEntity(AdditionalCoverConditionList, condEntity);
            RaiseModeDescription();
        }
        /// <summary>
        /// A checkbox change alters the counts shown in OpenCondText and CoverCondText, so the
        /// texts are refreshed.
        /// </summary>
        protected override void CheckConditionCmdExecute(ConditionDataEntity condEntity)
        {
            RaiseModeDescription();
        }
        #endregion
        #region 界面命令

        private RelayCommand saveModeCmd;
        public RelayCommand SaveModeCmd
        {
            get { return saveModeCmd ?? (saveModeCmd = new RelayCommand(SaveModeCmdExecute)); }
        }

        private void SaveModeCmdExecute()
        {
            SaveModeConditions();
        }


        /// <summary>
        /// 小工具命令
        /// </summary>
        protected override void GreateCmdExecute(ConditionDataEntity condEntity)
        {
            // Flips the entity's GreateText flag; a null entity does nothing. The next three
            // commands flip CalcText, TimeText and DeviationText in the same way.
            if (condEntity != null)
            {
                if (condEntity.GreateText)
                {
                    condEntity.GreateText = false;
                }
                else
                {
                    condEntity.GreateText = true;
                }
            }
        }

        protected override void CalculateCmdExecute(ConditionDataEntity condEntity)
        {
            if (condEntity != null)
            {
                if (condEntity.CalcText)
                {
                    condEntity.CalcText = false;
                }
                else
                {
                    condEntity.CalcText = true;
                }
            }
        }

        protected override void TimeCmdExecute(ConditionDataEntity condEntity)
        {
            if (condEntity != null)
            {
                if (condEntity.TimeText)
                {
                    condEntity.TimeText = false;
                }
                else
                {
                    condEntity.TimeText = true;
                }
            }
        }

        protected override void DeviationCmdExecute(ConditionDataEntity condEntity)
        {
            if (condEntity != null)
            {
                if (condEntity.DeviationText)
                {
                    condEntity.DeviationText = false;
                }
                else
                {
                    condEntity.DeviationText = true;
                }
            }
        }

        #endregion
    }
}
