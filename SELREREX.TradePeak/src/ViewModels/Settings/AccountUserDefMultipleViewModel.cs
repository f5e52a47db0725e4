/*
 * Builds an editable grid of user-defined multiples, one row per trade account, and reads and
 * writes those values through the account config. LoadData copies the account, user and channel
 * lists from DataManager, and InitTradeAccDefMultipleData joins them into rows whose multiples are
 * read from config. An account-change event rebuilds the rows on the UI dispatcher. Saving writes
 * every row back to config. Import and export exchange the config with a file chosen in the
 * select-file window, and an import reloads everything. Cleanup must run to detach the event
 * handler that the constructor attaches.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels.Settings
{
    /// <summary>
    /// 账户用户自定义倍数(多账户)
    /// </summary>
    public class AccountUserDefMultipleViewModel : ViewModelCore
    {
        /// <summary>
        /// 窗体View
        /// </summary>
        public IWindowView WindowView { get; private set; }

        /// <summary>
        /// Working copies filled by LoadData; the users and channels are refreshed only by
        /// LoadData, which runs at construction and after an import.
        /// </summary>
        private ObservableCollection<TradeAccountEntity> tradeAccountList;
        private ObservableCollection<TradeChannelEntity> tradeChannelEntityList;
        private ObservableCollection<TradeUserEntity> tradeUserEntityList;


        #region  数据属性


        /// <summary>
        /// 交易账户数据列表属性
        /// </summary>
        private ObservableCollection<TradeAccDefMultipleEntity> tradeAccDefMultipleList;
        /// <summary>
        /// Created on first read and then refilled in place by InitTradeAccDefMultipleData, so
        /// bindings see Clear and Add notifications rather than a replaced collection.
        /// </summary>
        public ObservableCollection<TradeAccDefMultipleEntity> TradeAccDefMultipleList
        {
            get => tradeAccDefMultipleList ?? (tradeAccDefMultipleList = new ObservableCollection<TradeAccDefMultipleEntity>());
            set
            {
                tradeAccDefMultipleList = value;
                RaisePropertyChanged(nameof(TradeAccDefMultipleList));
            }
        }

        #endregion


        #region Command
        /// <summary>
        /// 窗体内保存配置命令
        /// </summary>
        private RelayCommand<bool> saveSettingsCmd;
        /// <summary>
        /// The bool argument is isExit: true saves and closes, false saves and leaves the window
        /// open.
        /// </summary>
        public RelayCommand<bool> SaveSettingsCmd => saveSettingsCmd ?? (saveSettingsCmd = new RelayCommand<bool>(SaveSettingsCmdExecute));

        /// <summary>
        /// 关闭窗体命令
        /// </summary>
        private RelayCommand closeCmd;
        public RelayCommand CloseCmd => closeCmd ?? (closeCmd = new RelayCommand(CloseCmdExecute));

        /// <summary>
        /// 导入数据命令
        /// </summary>
        private RelayCommand importDataCmd;
        public RelayCommand ImportDataCmd => importDataCmd ?? (importDataCmd = new RelayCommand(ImportDataExecute));

        /// <summary>
        /// 导出数据命令
        /// </summary>
        private RelayCommand exportDataCmd;
        public RelayCommand ExportDataCmd => exportDataCmd ?? (exportDataCmd = new RelayCommand(ExportDataExecute));


        #endregion


        /// <summary>
        /// The handler is attached before the first load so no account change is missed; the
        /// DataManager event keeps a reference to this instance until Cleanup detaches it.
        /// </summary>
        public AccountUserDefMultipleViewModel(IWindowView windowView)
        {
            WindowView = windowView;
            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged += TradeAccountData_TradeAccountDataChanged;
            LoadData();
        }

        public override void Cleanup()
        {
            base.Cleanup();
            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged -= TradeAccountData_TradeAccountDataChanged;
        }

        private void LoadData()
        {
            tradeAccountList = LoadTradeAccData();
            tradeChannelEntityList = LoadTradeChannelData();
            tradeUserEntityList = LoadTradeUserData();
            InitTradeAccDefMultipleData();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitTradeAccDefMultipleData(bool setMultipleValue = true)
        {
            // Rows are rebuilt from scratch, one for each account in tradeAccountList, in that
            // list's order.
            TradeAccDefMultipleList.Clear();
            foreach (var tacc in tradeAccountList)
            {
                var tacc_def = new TradeAccDefMultipleEntity { TradeAccountEntity = tacc };
                foreach (var tuser in tradeUserEntityList)
                {
                    // A user belongs to an account when its accountIndex equals the account's
                    // userId; the first match wins, and an account with no match keeps its user
                    // and channel unset.
                    if (tuser.TradeUser.accountIndex.Equals(tacc.TradeAccount.userId))
                    {
                        tacc_def.TradeUserEntity = tuser;
                        // FirstOrDefault leaves TradeChannelEntity null when no channel id equals
                        // the user's tradeChannelId.
                        tacc_def.TradeChannelEntity = tradeChannelEntityList.FirstOrDefault(tradeChannelEntity => tradeChannelEntity.TradeChannel.id.Equals(tuser.TradeUser.tradeChannelId));
                        break;
                    }
                }

                // Both callers here use the default true, so rows always take their multiple from
                // config, and values edited but not yet saved are replaced on every rebuild.
                if (setMultipleValue)
                {
                    tacc_def.MultipleValue = DataManager.Instance.TradeAccountConfig.GetUserDefineMultiple(tacc.TradeAccount);
                }
                TradeAccDefMultipleList.Add(tacc_def);
            }
        }

        private ObservableCollection<TradeAccountEntity> LoadTradeAccData()
        {
            // Each loader copies the source into a new collection, so later changes to
            // DataManager's lists do not reach these fields until the next load.
            return new ObservableCollection<TradeAccountEntity>(DataManager.Instance.DataCenter.TradeAccountData.TradeAccountList);
        }

        private ObservableCollection<TradeChannelEntity> LoadTradeChannelData()
        {
            return new ObservableCollection<TradeChannelEntity>(DataManager.Instance.GetTradeChannelEntityList());
        }

        private ObservableCollection<TradeUserEntity> LoadTradeUserData()
        {
            return new ObservableCollection<TradeUserEntity>(DataManager.Instance.DataCenter.TradeUserData.TradeUserEntityList);
        }

        private void TradeAccountData_TradeAccountDataChanged(object sender, TradeAccountArgs e)
        {
            // BeginInvoke queues the rebuild on the UI dispatcher, because the bound row
            // collection is changed there; the rebuild runs after this handler returns.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new global::System.Action(() =>
            {
                tradeAccountList = LoadTradeAccData();
                // Only accounts are reloaded; users and channels keep the lists from the last
                // LoadData, and multiples are re-read from config.
                InitTradeAccDefMultipleData();
            }));
        }

        private void SaveSettingsCmdExecute(bool isExit)
        {
            // Each row's MultipleValue is written to config under its account, with no check on
            // the value in this loop.
            foreach (var acc in TradeAccDefMultipleList)
            {
                DataManager.Instance.TradeAccountConfig.SetUserDefineMultiple(acc.TradeAccountEntity.TradeAccount, acc.MultipleValue);
            }
            if (isExit)
            {
                OnClosingRequest(new DialogEventArgs(true));
            }
        }

        private void CloseCmdExecute()
        {
            OnClosingRequest(new DialogEventArgs(false));
        }

        private void ImportDataExecute()
        {
            DataAction(ExportType.Import);
        }

        private void ExportDataExecute()
        {
            DataAction(ExportType.Export);
        }

        private void DataAction(ExportType exportType)
        {
            var paraList = new global::System.Collections.Generic.List<string>();
            // The select-file window puts the chosen path into paraList, and only a true result
            // continues; only the first entry is used.
            var viewResult = WindowView.ShowWindows(ViewName.SelectFile, paraList, exportType);
            if (viewResult == true)
            {
                if (paraList != null && paraList.Count > 0)
                {
                    try
                    {
                        switch (exportType)
                        {
                            case ExportType.Import:
                                DataManager.Instance.TradeService.GetTradeAccountConfig().ImportFromFile(paraList[0]);
                                // After an import, LoadData reloads accounts, users and channels
                                // and rebuilds the rows, so the grid shows the imported multiples.
                                LoadData();
                                break;
                            case ExportType.Export:
                                // Export writes what the config object holds; values edited in the
                                // grid reach config only through SaveSettingsCmdExecute.
                                DataManager.Instance.TradeService.GetTradeAccountConfig().ExportToFile(paraList[0]);
                                break;
                        }

                    }
                    catch (Exception ex)
                    {
                        // A failure is only logged by its message; if the import throws, LoadData
                        // is skipped and the grid keeps its previous rows.
                        Utility.Log.Logger.Error(ex.Message);
                    }
                }
            }
        }
    }
}
