/*
 * Backs the trade settings window, which holds position-closing options, the order assistant and a
 * per-account multiple. The constructor subscribes to account-data changes and builds one row per
 * trade account by joining it with its trade user and channel. It then loads the saved
 * TradeSettingParam from the user's XML file. The closing and assistant sections, and the
 * assistant's enable flag, are bound through their own properties. InitTradeSettingParams copies
 * them back into TradeSettingParams before any save. OK writes the user file and pushes the
 * multiple and the parameters to every account through TradeAccountConfig. Cancel offers to save
 * to the default file instead. Cleanup removes the event subscription.
 */
using CppBllWrapper;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;
using SELREREX.Utility.Log;

namespace SELREREX.TradePeak.ViewModels.Settings
{
    class TradeCancleSettingsViewModel : BaseGangedViewModel
    {
        /// <summary>
        /// Used to show the confirm and file-selection dialogs and to hide this window.
        /// </summary>
        private IWindowView windowView;
        //交易账户集合
        private ObservableCollection<TradeAccountEntity> tradeAccountList;
        //交易通道列表
        private ObservableCollection<TradeChannelEntity> tradeChannelEntityList;
        //交易用户列表
        private ObservableCollection<TradeUserEntity> tradeUserEntityList;
        //交易账户用户关联列表
        private ObservableCollection<TradeAccDefMultipleEntity> tradeAccDefMultipleList;
        /// <summary>
        /// 交易账户用户关联列表
        /// </summary>
        public ObservableCollection<TradeAccDefMultipleEntity> TradeAccDefMultipleList
        {
            // Rebuilt in place with Clear and Add by InitTradeAccDefMultipleData, so the bound
            // collection instance stays the same across reloads.
            get { return tradeAccDefMultipleList ?? (tradeAccDefMultipleList = new ObservableCollection<TradeAccDefMultipleEntity>()); }
            set
            {
                tradeAccDefMultipleList = value;
                RaisePropertyChanged(() => TradeAccDefMultipleList);
            }
        }
        //交易设置参数
        private TradeSettingParam tradeSettingParams;

        public TradeSettingParam TradeSettingParams
        {
            // Without a saved file this lazily made default TradeSettingParam is what the window
            // edits.
            get { return tradeSettingParams ?? (tradeSettingParams = new TradeSettingParam());}
            set
            {
                tradeSettingParams = value;
                RaisePropertyChanged(() => TradeSettingParams);
                // The position-closing and order-assistant panels edit their own copies.
                TradeOffsets = value.tradeOffset;
                EntrustAssistants = value.entrustAssistant;
                // If value.entrustAssistant is null, the EntrustAssistants getter makes a new one,
                // so the flag is read from that default object. The setter reads value's members,
                // so callers pass it only after a null check.
                EntrustAssistantEnable = EntrustAssistants.enable;
            }
        }
        
        //平仓设置
        private TradeOffset tradeOffsets;

        public TradeOffset TradeOffsets
        {
            get { return tradeOffsets ?? (tradeOffsets = new TradeOffset()); }
            set
            {
                tradeOffsets = value;
                RaisePropertyChanged(() => TradeOffsets);
            }
        }
        //委托助手
        private EntrustAssistant entrustAssistants;

        public EntrustAssistant EntrustAssistants
        {
            get { return entrustAssistants ?? (entrustAssistants = new EntrustAssistant()); }
            set
            {
                entrustAssistants = value;
                RaisePropertyChanged(() => EntrustAssistants);
            }
        }
        //委托助手使能
        private bool entrustAssistantEnable;

        /// <summary>
        /// Separate flag for the enable checkbox; InitTradeSettingParams writes it into
        /// entrustAssistants.enable at save time.
        /// </summary>
        public bool EntrustAssistantEnable
        {
            get { return entrustAssistantEnable; }
            set
            {
                entrustAssistantEnable = value;
                RaisePropertyChanged(() => EntrustAssistantEnable);
            }
        }

        //导入
        private RelayCommand importDataCmd;
        public RelayCommand ImportDataCmd
        {
            get { return importDataCmd ?? (importDataCmd = new RelayCommand(ImportDataExecute)); }
        }

        //导出
        private RelayCommand exportDataCmd;
        public RelayCommand ExportDataCmd
        {
            get { return exportDataCmd ?? (exportDataCmd = new RelayCommand(ExportDataExecute)); }
        }
        //还原默认
        private RelayCommand useDeafultCmd;
        public RelayCommand UseDeafultCmd
        {
            get { return useDeafultCmd ?? (useDeafultCmd = new RelayCommand(UseDeafultCmdExecute)); }
        }

        //设置默认
        private RelayCommand saveDefaultCmd;
        public RelayCommand SaveDefaultCmd
        {
            get { return saveDefaultCmd ?? (saveDefaultCmd = new RelayCommand(SaveDefaultCmdExecute)); }
        }

        //保存命令
        private RelayCommand oKCmd;
        public RelayCommand OKCmd
        {
            get { return oKCmd ?? (oKCmd = new RelayCommand(OKCmdExecute)); }
        }

        private RelayCommand cancelCmd;
        public RelayCommand CancelCmd
        {
            get { return cancelCmd ?? (cancelCmd = new RelayCommand(CancelCmdExecute)); }
        }

        /// <summary>
        /// 交易设置参数
        /// </summary>
        private string TradeSettingParamsFile = string.Format("{0}\\TradeSettingParams.XML", SystemConfig.TBUserSettingsFile);
        /// <summary>
        /// 交易设置参赛缺省值
        /// </summary>
        private string TradeSettingParamsDefaultFile = string.Format("{0}\\TradeSettingParamsDefault.XML", SystemConfig.TBUserSettingsFile);

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="windowView"></param>
        public TradeCancleSettingsViewModel(IWindowView windowView)
        {
            this.windowView = windowView;
            // Cleanup removes this handler. Without that, the event source keeps this view model
            // referenced and keeps rebuilding its rows.
            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged += new EventHandler<TradeAccountArgs>(TradeAccountData_TradeAccountDataChanged);

            InitData();
            LoadSettings();

        }

        public override void Cleanup()
        {
            base.Cleanup();
            // A new delegate instance still unsubscribes the earlier one, because delegates
            // compare equal by target and method.
            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged -= new EventHandler<TradeAccountArgs>(TradeAccountData_TradeAccountDataChanged);
        }

        private void LoadSettings()
        {
            //设置交易设置保存路径
            TradeSettingParam tradeSettingParam = Serializer.XmlDeserializerFromFile<TradeSettingParam>(TradeSettingParamsFile);
            // A missing or unreadable file leaves the lazily made defaults in place.
            if (tradeSettingParam!=null)
            {
                TradeSettingParams = tradeSettingParam;
            }
        }

        /// <summary>
        /// 初始化交易账户用户关系
        /// </summary>
        private void InitTradeAccDefMultipleData(bool setMultipleValue = true)
        {
            TradeAccDefMultipleList.Clear();
            // Every account gets a row even when no user matches; its user and channel then stay
            // unset.
            foreach (var tradeAcc in tradeAccountList)
            {
                var entity = new TradeAccDefMultipleEntity() { TradeAccountEntity = tradeAcc };
                foreach (var item in tradeUserEntityList)
                {
                    // A user belongs to an account when its accountIndex equals the account's
                    // userId; only the first such user is taken.
                    if (item.TradeUser.accountIndex.Equals(tradeAcc.TradeAccount.userId))
                    {
                        entity.TradeUserEntity = item;
                        // FirstOrDefault leaves the channel null when no channel has the user's
                        // tradeChannelId.
                        entity.TradeChannelEntity = tradeChannelEntityList.FirstOrDefault(tradeChannelEntity => tradeChannelEntity.TradeChannel.id.Equals(item.TradeUser.tradeChannelId));
                        break;
                    }
                }
                //使用界面传过来的倍率
                if (setMultipleValue)
                {
                    // The multiple shown is the one stored in TradeAccountConfig for the account,
                    // so any unsaved edits in the grid are replaced.
                    entity.MultipleValue =DataManager.Instance.TradeAccountConfig.GetUserDefineMultiple(tradeAcc.TradeAccount);
                }
                TradeAccDefMultipleList.Add(entity);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitData()
        {

            // Each loader copies the current items into a new collection, so later changes in
            // DataManager appear only after another load.
            tradeAccountList = LoadTradeAccData();
            tradeChannelEntityList = LoadTradeChannelData();
            tradeUserEntityList = LoadTradeUserData();
            // Needs all three lists loaded first, because the join reads them.
            InitTradeAccDefMultipleData();
        }

        /// <summary>
        /// 加载交易账户列表
        /// </summary>
        private ObservableCollection<TradeAccountEntity> LoadTradeAccData()
        {
            return new ObservableCollection<TradeAccountEntity>(DataManager.Instance.DataCenter.TradeAccountData.TradeAccountList);
        }

        /// <summary>
        /// 加载交易通道列表
        /// </summary>
        private ObservableCollection<TradeChannelEntity> LoadTradeChannelData()
        {

            return new ObservableCollection<TradeChannelEntity>(DataManager.Instance.GetTradeChannelEntityList());
        }

        /// <summary>
        ///  加载交易用户列表
        /// </summary>
        private ObservableCollection<TradeUserEntity> LoadTradeUserData()
        {
           
            return new ObservableCollection<TradeUserEntity>(DataManager.Instance.DataCenter.TradeUserData.TradeUserEntityList);
        }

        /// <summary>
        /// 交易账户数据改变事件
        /// </summary>
        void TradeAccountData_TradeAccountDataChanged(object sender, TradeAccountArgs e)
        {
            // The event may arrive off the UI thread; BeginInvoke moves the rebuild onto the
            // dispatcher that owns the bound list. Only accounts are reloaded here, and users and
            // channels keep their earlier snapshot.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                tradeAccountList = LoadTradeAccData();
                InitTradeAccDefMultipleData(true);
            }));

        }

        /// <summary>
        /// 导入是执行
        /// </summary>
        private void ImportDataExecute()
        {
            DataAction(ExportType.Import);
        }

        /// <summary>
        /// 导出执行
        /// </summary>
        private void ExportDataExecute()
        {
            DataAction(ExportType.Export);
        }

        /// <summary>
        /// 还原默认执行
        /// </summary>
        private void UseDeafultCmdExecute()
        {
            // A missing default file leaves the current values unchanged.
            TradeSettingParam tradeSettingParam = Serializer.XmlDeserializerFromFile<TradeSettingParam>(TradeSettingParamsDefaultFile);
            if (tradeSettingParam != null)
            {
                TradeSettingParams = tradeSettingParam;
            }
        }

        /// <summary>
        /// 设置为默认设置
        /// </summary>
        private void SaveDefaultCmdExecute()
        {
            // Folds the separately bound sections back in before writing, otherwise the default
            // file would miss edits made in those panels.
            InitTradeSettingParams();
            Serializer.XmlSerializerToFile(TradeSettingParams, TradeSettingParamsDefaultFile);
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        private void SaveTradeSettingParams()
        {
            InitTradeSettingParams();
            Serializer.XmlSerializerToFile(TradeSettingParams, TradeSettingParamsFile);
            // Every row gets its own multiple, and all rows receive the same TradeSettingParams
            // object.
            foreach (var item in TradeAccDefMultipleList)
            {
                DataManager.Instance.TradeAccountConfig.SetUserDefineMultiple(item.TradeAccountEntity.TradeAccount, item.MultipleValue);
                DataManager.Instance.TradeAccountConfig.SetUserTradeParamsSetting(item.TradeAccountEntity.TradeAccount, TradeSettingParams);
            }
        }

        /// <summary>
        /// 扩展设置回设到交易设置参数中
        /// </summary>
        private void InitTradeSettingParams()
        {
            // Writes the enable flag into the assistant, then puts both section objects back into
            // TradeSettingParams.
            entrustAssistants.enable = entrustAssistantEnable;
            TradeSettingParams.tradeOffset = tradeOffsets;
            TradeSettingParams.entrustAssistant = entrustAssistants;
        }

        /// <summary>
        /// 确认执行
        /// </summary>
        private void OKCmdExecute()
        {
            // Any exception while saving keeps the window open and shows the message.
            try
            {
                SaveTradeSettingParams();
                windowView.HideWindows(ViewName.TradeCancleSettings);
            }
            catch (Exception ex)
            {
                ClientMessage.ShowMessage(string.Format("保存失败:{0}", ex.Message));
            }
        }

        private void CancelCmdExecute()
        {
            try
            {
                Nullable<bool> nullResult = windowView.ShowWindows(ViewName.ConfirmDialog, "是否保存自选设置？");
                // A null dialog result, such as a dialog closed without a choice, counts as no.
                if (nullResult ?? false)
                {
                    //保存
                    SaveDefaultCmdExecute();
                }
                // The window is hidden whether or not the user chose to save. Saving here writes
                // only the default file and does not update the accounts.
                windowView.HideWindows(ViewName.TradeCancleSettings);
            }
            catch (Exception ex)
            {
                ClientMessage.ShowMessage(string.Format("保存失败:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 导入或导出数据
        /// </summary>
        private void DataAction(ExportType exportType)
        {
            List<string> fileNameList = new List<string>();
            // The dialog fills fileNameList through the passed reference; only the first path is
            // used.
            Nullable<bool> nullResult = windowView.ShowWindows(ViewName.SelectFile, fileNameList, exportType);
            if ((nullResult ?? false) && (fileNameList != null) && (fileNameList.Count > 0))
            {
                try
                {
                    switch (exportType)
                    {
                        case ExportType.Import:
                            DataManager.Instance.TradeService.GetTradeAccountConfig().ImportFromFile(fileNameList[0]);
                            // Rebuilds all three lists and the rows, so the grid shows the
                            // multiples from the imported configuration.
                            InitData();
                            break;
                        case ExportType.Export:
                            DataManager.Instance.TradeService.GetTradeAccountConfig().ExportToFile(fileNameList[0]);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Import and export errors are only logged; the user sees no message.
                    Logger.Error(ex.Message);
                }
            }
        }
    }
}
