/*
 * Backs a bank-to-futures transfer screen for one trade account. It keeps the list of bank
 * registrations that belong to that account, tracks which one is selected, and copies that entry's
 * identifiers into TransferFieldInfo before each transfer request goes out through DataManager's
 * TradeCenterClr. At construction the list comes from an XML file, or from the data center's
 * current list, and is narrowed to the account's trade id. Whenever the bank info data raises
 * BankInfoDataChanged, the list is rebuilt on the UI thread. Each rebuild filters again, selects
 * the first entry and writes the list back to the same XML file. Cleanup detaches the event
 * handler.
 */
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels.Account
{
    public class BankFuturesTransferViewModel : BaseGangedViewModel
    {
        IUserControl view;
        #region
        public ObservableCollection<BankInfoEntity> AccountregisterList
        {

            get { return accountregisterList; }
            set
            {
                accountregisterList = value;
                RaisePropertyChanged("AccountregisterList");
            }
        }
        /// <summary>
        /// FilterData and the refresh paths replace this field directly rather than through the
        /// setter, so those paths raise AccountregisterList themselves.
        /// </summary>
        ObservableCollection<BankInfoEntity> accountregisterList = new ObservableCollection<BankInfoEntity>();
        #endregion
        #region
        public TradeAccountInfo TradeAccount
        {
            get { return tradeAccount; }
            set
            {
                tradeAccount = value;
                RaisePropertyChanged("TradeAccount");
            }
        }

        TradeAccountInfo tradeAccount = new TradeAccountInfo();
        #endregion

        #region
        public TransferFieldClr TransferFieldInfo
        {
            get { return transferFieldInfo; }
            set
            {
                transferFieldInfo = value;
                RaisePropertyChanged("TransferFieldInfo");
            }
        }
        TransferFieldClr transferFieldInfo = new TransferFieldClr();
        #endregion

        #region
        public BankInfoEntity SelectBankInfoEntity
        {
            get { return selectBankInfoEntity; }
            set
            {
                // This is a reference comparison, so choosing the same entity again skips both the
                // notification and the refill of TransferFieldInfo.
                if (selectBankInfoEntity == value)
                    return;
                selectBankInfoEntity = value;
                RaisePropertyChanged("SelectBankInfoEntity");
                // Each new selection at once rewrites the identity fields of TransferFieldInfo
                // from it.
                InitBankInfoData();
            }
        }

        BankInfoEntity selectBankInfoEntity = new BankInfoEntity();
        #endregion

        #region 命令
        RelayCommand bankToFutureCmd;
        public RelayCommand BankToFutureCmd
        {
            get
            {
                // The command is created on first access and cached, so every binding gets the
                // same instance.
                return bankToFutureCmd ?? (bankToFutureCmd = new RelayCommand(BankToFutureCmdExecute));
            }
        }
        RelayCommand futureToBankCmd;
        public RelayCommand FutureToBankCmd
        {
            get
            {
                return futureToBankCmd ?? (futureToBankCmd = new RelayCommand(FutureToBankCmdExecute));
            }
        }
        RelayCommand queryBankBalanceCmd;
        public RelayCommand QueryBankBalanceCmd
        {
            get
            {
                return queryBankBalanceCmd ?? (queryBankBalanceCmd = new RelayCommand(QueryBankBalanceCmdExecute));
            }
        }

        RelayCommand queryCapitalCmd;
        public RelayCommand QueryCapitalCmd
        {
            get
            {
                return queryCapitalCmd ?? (queryCapitalCmd = new RelayCommand(QueryCapitalCmdExecute));
            }
        }


        #endregion

        public BankFuturesTransferViewModel(IUserControl view, TradeAccountInfo tradeAccountInfo)
        {
            this.view = view;
            this.tradeAccount = tradeAccountInfo;
            // For a null account, InitData returns at once and the list stays the empty initial
            // collection.
            InitData();
            if (tradeAccountInfo != null)
            {
                // Filtering again here covers the branch of InitData that took the data center's
                // list without filtering it.
                FilterData();
            }
            // The handler is attached after InitData has run, and Cleanup removes it.
            DataManager.Instance.DataCenter.BankInfoData.BankInfoDataChanged += new EventHandler<BankInfoDataArgs>(BankInfoData_BankInfoDataChanged);

          
        }
        private void FilterData()
        {
            // Only entries whose BankInfo.AccountID equals the account's trade id are kept; with
            // entries for ids A and B and trade id A, one entry remains. The new collection
            // replaces the field without raising a change, and a null list is left null.
            ObservableCollection<BankInfoEntity> temp = new ObservableCollection<BankInfoEntity>();
            if (accountregisterList != null)
            {
                if (accountregisterList.Count > 0)
                {
                    foreach (BankInfoEntity item in accountregisterList)
                    {
                        if (item.BankInfo.AccountID.Equals(tradeAccount.TradeAccountEntity.TradeAccount.tradeId))
                        {
                            temp.Add(item);
                        }
                    }
                }
                accountregisterList = temp;
            }
        }

        /// <summary>
        /// 银行数据回调 银期转账时，银行账户数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BankInfoData_BankInfoDataChanged(object sender, BankInfoDataArgs e)
        {
            // The refresh is queued on the WPF dispatcher because it replaces collections bound to
            // the view.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
              {
                  List<BankInfoEntity> list = e.BankInfoEntityList;
                  BankInfoEntity item = e.BankInfoEntity;
                  RefreshBankInfoData(item, list, e.Action == DataCollectionChangedAction.Remove);
              }));
        }
        private void RefreshBankInfoData(BankInfoEntity bankInfo, List<BankInfoEntity> bankInfoList, bool isRemove = false)
        {
            bool isInit = false;
            // An empty or null list is ignored, so the view keeps its previous entries and
            // selection.
            if (bankInfoList == null || bankInfoList.Count == 0)
            {
                return;
            }

            // The list is rebuilt from the full incoming list, then RefreshBindingData narrows it
            // and saves it.
            accountregisterList = new ObservableCollection<BankInfoEntity>();
            foreach (BankInfoEntity entity in bankInfoList)
            {
                accountregisterList.Add(entity);
            }
            RefreshBindingData();
            
            // When the entry's bank or branch differs from its bank card's, it is not added here;
            // instead a card built from the BankInfo ids is sent to ReqBankAccountName.
            if (!bankInfo.BankInfo.BankID.Equals(bankInfo.BankCard.BankID) || !bankInfo.BankInfo.BankBranchID.Equals(bankInfo.BankCard.BankBrchID))
            {
                BankCardClr card = new BankCardClr();
                card.BankID = bankInfo.BankInfo.BankID;
                card.BankBrchID = bankInfo.BankInfo.BankBranchID;
                DataManager.Instance.TradeCenterClr.ReqBankAccountName(tradeAccount.TradeAccountEntity.TradeAccount, card);
            }
            else
            {
                // This duplicate check compares five identifying fields, so an entry that is
                // already present is not appended again.
                foreach (BankInfoEntity entity in accountregisterList)
                {
                    if (entity.BankInfo.BankAccount.Equals(bankInfo.BankInfo.BankAccount) 
                        && entity.BankInfo.BankID.Equals(bankInfo.BankInfo.BankID)
                        && entity.BankInfo.BankBranchID.Equals(bankInfo.BankInfo.BankBranchID)
                        && entity.BankCard.BankID.Equals(bankInfo.BankCard.BankID)
                        && entity.BankCard.BankBrchID.Equals(bankInfo.BankCard.BankBrchID))
                    {
                        isInit = true;
                        break;
                    }
                }
                if (!isInit)
                {
                    // The entry is appended after filtering, and RefreshBindingData then filters
                    // again, so it stays only if its AccountID matches the trade id.
                    accountregisterList.Add(bankInfo);
                    RefreshBindingData();
                }
            }
        }
        private void RefreshBindingData()
        {
            if (tradeAccount != null)
            {
                FilterData();
            }
            
            // With no matching entries, the previous selection and TransferFieldInfo are kept and
            // the XML file is not rewritten.
            if (accountregisterList.Count > 0)
            {
                // The selection is assigned to the field rather than the setter, which bypasses
                // the same-reference check, so InitBankInfoData is called explicitly.
                selectBankInfoEntity = accountregisterList[0];
                InitBankInfoData();
                XmlBankInfo();
            }
            RaisePropertyChanged("SelectBankInfoEntity");
            RaisePropertyChanged("AccountregisterList");
        }
        private void XmlBankInfo()
        {
            // Only the filtered list is written, so afterwards the file holds just this account's
            // entries; InitData reads it back the next time the view model is constructed.
            Serializer.XmlSerializerToFile(AccountregisterList, SystemConfig.BankInfoFile, Encoding.Unicode);
        }
        private void InitBankInfoData()
        {
            // Only these eight fields are assigned, and any other fields of TransferFieldInfo keep
            // their values. UserID also receives the account id.
            TransferFieldInfo.AccountID = selectBankInfoEntity.BankInfo.AccountID;
            TransferFieldInfo.BankID = selectBankInfoEntity.BankInfo.BankID;
            TransferFieldInfo.BankBranchID = selectBankInfoEntity.BankInfo.BankBranchID;
            TransferFieldInfo.BrokerID = selectBankInfoEntity.BankInfo.BrokerID;
            TransferFieldInfo.BankAccount = selectBankInfoEntity.BankInfo.BankAccount;
            TransferFieldInfo.UserID = selectBankInfoEntity.BankInfo.AccountID;
            TransferFieldInfo.BrokerBranchID = selectBankInfoEntity.BankInfo.BrokerBranchID;
            TransferFieldInfo.CurrencyID = selectBankInfoEntity.BankInfo.CurrencyID;
        }

        private void InitData()
        {
            if (tradeAccount == null)
            {
                return;
            }
            BankInfoEntity entity = new BankInfoEntity();
            BankCardClr card = new BankCardClr();


            entity.BankInfo.AccountID = tradeAccount.TradeAccountEntity.TradeAccount.tradeId;
            entity.BankInfo.BrokerID = tradeAccount.TradeUserEntity.TradeUser.broker;
            entity.BankCard = card;
            // The reply is not read here; the list below comes from the saved file or from the
            // data center.
            DataManager.Instance.TradeCenterClr.ReqAllBankAccount(tradeAccount.TradeAccountEntity.TradeAccount);      //请求所有账户数据
            // If deserialization yields null, the else branch falls back to the data center's
            // current list.
            accountregisterList = Serializer.XmlDeserializerFromFile<ObservableCollection<BankInfoEntity>>(SystemConfig.BankInfoFile);
            if (accountregisterList != null)
            {
                FilterData();
                if (accountregisterList.Count > 0)
                {
                    selectBankInfoEntity = accountregisterList[0];
                    InitBankInfoData();
                }
            }
            else
            {
                // This copy is left unfiltered here; the constructor filters it afterwards.
                accountregisterList = new ObservableCollection<BankInfoEntity>(DataManager.Instance.DataCenter.BankInfoData.BankInfoEntityList);
            }
        }
        public override void Cleanup()
        {
            // Removing the handler from the DataManager singleton's event stops it from holding
            // this instance and refreshing it.
            DataManager.Instance.DataCenter.BankInfoData.BankInfoDataChanged -= BankInfoData_BankInfoDataChanged;
            base.Cleanup();
        }



        #region 命令
        /// <summary>
        /// 银行转账到期货
        /// </summary>
        private void BankToFutureCmdExecute()
        {
            // The identity fields are refreshed from the current selection just before sending, so
            // the request always uses the entry selected now.
            InitBankInfoData();
            DataManager.Instance.TradeCenterClr.ReqFromBankToFutureByFuture(tradeAccount.TradeAccountEntity.TradeAccount, 
                TransferFieldInfo);

        }
        /// <summary>
        /// 期货转账到银行
        /// </summary>
        private void FutureToBankCmdExecute()
        {
            // As for the deposit, the selection is copied in first so the withdrawal names the
            // currently selected account.
            InitBankInfoData();
            DataManager.Instance.TradeCenterClr.ReqFromFutureToBankByFuture(tradeAccount.TradeAccountEntity.TradeAccount,
                TransferFieldInfo);
        }
        private void QueryBankBalanceCmdExecute()
        {
        }
        private void QueryCapitalCmdExecute()
        {
            // Only the available-trade amount is copied from the data center's capital entity into
            // TradeAccount, and no property change is raised here.
            CapitalEntity capital = DataManager.Instance.DataCenter.CapitalData.GetCapitalEntity(tradeAccount.TradeAccountEntity.TradeAccount);
            TradeAccount.CapitalEntity.Capital.availbaleTrade = capital.Capital.availbaleTrade;  //查询资金信息有返回
        }

        #endregion
    }
}
