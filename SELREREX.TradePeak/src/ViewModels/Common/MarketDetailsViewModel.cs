/*
 * Shows the latest trades and the current depth quote for one contract. The constructor picks the
 * contract, falling back to the linked contract when the given code is empty. It hooks the
 * depth-data event and defers the first quote read and the trade subscription to a later
 * dispatcher turn. Trade batches arrive through a CallbackDealList, are moved to the UI thread,
 * and are put at the top of a list capped at 100 rows. Switching contract unsubscribes the old
 * code, clears the list and the up/down tracking, then subscribes the new code. Cleanup detaches
 * both the event and the subscription.
 */
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Log;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels.Common
{
    public class MarketDetailsViewModel : BaseGangedViewModel
    {
        /// <summary>
        /// Upper bound on the rows kept in DealList; beyond it the oldest row is dropped.
        /// </summary>
        private const int MaxVisibleCount = 100;
        /// <summary>
        /// Price and direction of the previous deal, fed into the next deal's up/down calculation.
        /// Null means no deal has arrived since the last unsubscribe.
        /// </summary>
        private double? lastPrice = null;
        private bool? lastState = null;
        /// <summary>
        /// The callback currently registered with the market data center. It is replaced on each
        /// subscribe and set to null on unsubscribe, which lets queued callbacks detect that they
        /// are stale.
        /// </summary>
        private CallbackDealList callbackDealList = null;
        protected class CallbackDealList : ICallbackDealList
        {
            /// <summary>
            ///     行情明细VM
            /// </summary>
            private MarketDetailsViewModel marketDetailsVm;

            public CallbackDealList(MarketDetailsViewModel marketDetailsViewModel)
            {
                marketDetailsVm = marketDetailsViewModel;
            }

            //更新成交数据
            public void OnDealLists(List<DealList> datas)
            {
                // Data may come from a non-UI thread, so it is marshalled to the dispatcher. The
                // identity check inside drops batches from a callback that was unsubscribed or
                // replaced before the queued action ran.
                Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            if (marketDetailsVm.callbackDealList != this)
                                return;
                            marketDetailsVm.OnDealLists(datas);
                        }));
            }
        }

        private CodeID curCodeID;

        public CodeID CurCodeID
        {
            get { return curCodeID; }
            set
            {
                curCodeID = value;
                // Setting the code also refreshes the bound depth quote with whatever the cache
                // holds for that code.
                CurrentTickEntity = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(curCodeID.code);
            }
        }


        public MarketDetailsViewModel(CodeID codeId)
        {

            // An empty code means the caller gave no contract, so the contract carried by the
            // linked message is used.
            if (string.IsNullOrEmpty(codeId.code))
            {
                CurCodeID = GetGangedMsg().ContractCodeId;

            }
            else
            {
                CurCodeID = codeId;
            }
        
            DataManager.Instance.DataCenter.MarketDataDeepLevelData.DataDeepLevelDataChanged += MarketDataDeepLevelData_DataDeepLevelDataChanged;
            // Task.Run posts straight back to the dispatcher, so LoadInitData runs later on the UI
            // thread rather than inside the constructor.
            Task.Run(() =>
                                {
                                    Application.Current.Dispatcher.BeginInvoke(new Action(
                                            () =>
                                            {
                                                LoadInitData();
                                            }));
                                });
        }
        /// <summary>
        ///     取消订阅
        /// </summary>
        private void UnSubscribeKLine(CodeID codeID)
        {
            if (callbackDealList != null)
            {
                // UnSubscriber is given the code the callback was registered with, which is why
                // callers pass the old code before changing CurCodeID.
                DataManager.Instance.MarketDataCenter.UnSubscriber(codeID, callbackDealList);
                callbackDealList = null;
                DealList.Clear();
            }
            // Resetting these means the first deal of the next subscription has no previous price
            // to compare with.
            lastPrice = null;
            lastState = null;
        }


        /// <summary>
        ///     最新成交
        /// </summary>
        private void SubscribeKLine(CodeID codeID)
        {
            // With no contract code nothing is subscribed, and callbackDealList keeps its current
            // value.
            if (string.IsNullOrEmpty(codeID.code))
                return;

            callbackDealList = new CallbackDealList(this);
            DataManager.Instance.MarketDataCenter.Subscribe(codeID, callbackDealList);
        }

        #region CleanUp

        //清理
        public override void Cleanup()
        {
            base.Cleanup();
            try
            {
                DataManager.Instance.DataCenter.MarketDataDeepLevelData.DataDeepLevelDataChanged -= MarketDataDeepLevelData_DataDeepLevelDataChanged;
                // Unsubscribing is skipped when there is no contract code. Exceptions are logged
                // rather than thrown, so cleanup always completes.
                if (!string.IsNullOrEmpty(CurCodeID.code))
                {
                    UnSubscribeKLine(CurCodeID);
                    callbackDealList = null;
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception.ToString());
            }
        }

        #endregion
        #region LoadData

        //加载初始数据
        private void LoadInitData()
        {
            try
            {
                CurrentTickEntity = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(CurCodeID.code);
                SubscribeKLine(CurCodeID);
            }
            catch (Exception exception)
            {
                Logger.Error(exception.ToString());
            }
        }

        #endregion

        #region Subscribe / UnSubscribe

        //深度行情数据更新时执行
        private void MarketDataDeepLevelData_DataDeepLevelDataChanged(object sender, DataDeepLevelDataArgs e)
        {
            // Application.Current can be null while the application shuts down; the event is then
            // ignored.
            if (Application.Current == null)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(
                   () =>
                   {
                       // Updates are ignored while no contract code is set, because matching
                       // uses the current contract code.
                       if (string.IsNullOrEmpty(CurCodeID.code))
                           return;
                       // Only the first tick whose code equals the current code is applied; the
                       // other entries in the batch belong to other contracts.
                       foreach (TickDeepLevelEntity tickEntity in e.TickEntitys)
                       {
                           CodeID codeId = tickEntity.Tick.codeId;
                           if (codeId.code.Equals(CurCodeID.code))
                           {
                               CurrentTickEntity = tickEntity;
                               break;
                           }
                       }
                   }));

        }
        #endregion


        private TickDeepLevelEntity currentTickEntity;
        public TickDeepLevelEntity CurrentTickEntity
        {
            get
            {

                return currentTickEntity;
            }
            set
            {
                currentTickEntity = value;
                RaisePropertyChanged("CurrentTickEntity");
            }
        }

        private ObservableCollection<DealEntity> dealList;
        /// <summary>
        ///     订阅返回列表
        /// </summary>
        public ObservableCollection<DealEntity> DealList
        {
            get
            {
                if (dealList == null)
                {
                    dealList = new ObservableCollection<DealEntity>();
                }
                return dealList;
            }
            set
            {
                dealList = value;
                RaisePropertyChanged("DealList");
            }
        }




        //处理订阅返回的数据
        internal void OnDealLists(List<DealList> dataList)
        {
            // Deals are chained in arrival order, so each deal is compared with the price and
            // state of the one just before it, including the last deal of the previous batch.
            foreach (DealList data in dataList)
            {
                var newData = new DealEntity(data);
                newData.SetIsUp(lastPrice, data.price, lastState);
                lastPrice = data.price;
                lastState = newData.IsUp;
                // Newest deals go to index 0, so the list reads newest first.
                DealList.Insert(0, newData);


                // One row is added per pass, so removing one keeps the count at most 100. With 100
                // rows, a new deal makes 101 and the bottom, oldest row is removed.
                if (DealList.Count > MaxVisibleCount)
                {
                    DealList.RemoveAt(DealList.Count - 1);
                }
            }
        }



        #region ChangeCodeID

        //改变CodeId执行
        public  void ChangeCodeIDExecute(CodeID codeID)
        {
            // Order matters: the old code is unsubscribed first because UnSubscribeKLine needs it.
            // CurCodeID and the depth quote are switched next, then the new code is subscribed.
            UnSubscribeKLine(CurCodeID);
            CurCodeID = codeID;
            SubscribeKLine(CurCodeID);
        }
        #endregion
    }
}
