/*
 * Keeps a filtered, UI-bound copy of the data center's monitor items and lets the user stop a
 * monitor. The list is loaded lazily from a snapshot and filtered against the trade accounts in
 * the linked message. FilterData rebuilds it when a trade-account linked message arrives. Data
 * center events are queued onto the UI dispatcher, where a change updates, inserts or removes a
 * row and a delete drops every row of a logged-out user. Stopping a monitor only calls the
 * service, and the row changes when the matching event returns.
 */
using Abt.Controls.SciChart;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    /// <summary>
    /// 交易助手列表ViewModel
    /// </summary>
    public class TradeAssistantListViewModel : BaseGangedViewModel
    {
        /// <summary>
        /// Used to scroll the grid to newly inserted rows and to zoom the window.
        /// </summary>
        private IDataList view;
        public TradeAssistantListViewModel(IDataList view)
        {
            this.view = view;
            // The handlers stay registered on the data center singleton until Cleanup removes
            // them.
            DataManager.Instance.DataCenter.MonitorItemData.MonitorItemDataChanged += MonitorItemData_MonitorItemDataChanged;
            DataManager.Instance.DataCenter.MonitorItemData.MonitorItemDataDeleted += MonitorItemData_MonitorItemDataDeleted;
        }

        public override void Cleanup()
        {
            base.Cleanup();
            DataManager.Instance.DataCenter.MonitorItemData.MonitorItemDataChanged -= MonitorItemData_MonitorItemDataChanged;
            DataManager.Instance.DataCenter.MonitorItemData.MonitorItemDataDeleted -= MonitorItemData_MonitorItemDataDeleted;
        }

        public override void ReceiveGangedMsg(GangedMsg gangedMsg)
        {
            // Other linked message types leave the list unchanged.
            if (gangedMsg.GangedType == GangedType.TradeAccount)
            {
                FilterData();
            }
        }

        #region 属性和事件
        private ObservableCollection<MonitorItemEntity> monitorItemList;
        /// <summary>
        /// 交易助手监控列表数据 
        /// </summary>
        public ObservableCollection<MonitorItemEntity> MonitorItemList
        {
            get
            {
                // The first read loads a snapshot, then FilterData replaces it with the filtered
                // collection through the setter.
                if (monitorItemList == null)
                {
                    monitorItemList = LoadMonitorItemList();
                    FilterData();
                }
                return monitorItemList;
            }
            set
            {
                monitorItemList = value;
                // Notifies because the grid is bound to the collection instance, which FilterData
                // replaces.
                RaisePropertyChanged("MonitorItemList");
            }
        }
        private RelayCommand<MonitorItemEntity> delMonitorItemCmd;
        /// <summary>
        /// 删除监控
        /// </summary>
        public RelayCommand<MonitorItemEntity> DelMonitorItemCmd
        {
            get
            {
                return delMonitorItemCmd ?? (delMonitorItemCmd = new RelayCommand<MonitorItemEntity>(DelMonitorItemCmdExecute));
            }
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// 实例化 集合
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<MonitorItemEntity> LoadMonitorItemList()
        {
            // Copies the items into a new collection, so changes here do not touch the data
            // center's list.
            return new ObservableCollection<MonitorItemEntity>(DataManager.Instance.DataCenter.MonitorItemData.MonitorItemList);
        }
        #endregion
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="miEntity"></param>
        private void DelMonitorItemCmdExecute(MonitorItemEntity miEntity)
        {
            // Ignores a command raised without an item.
            if (miEntity == null)
            {
                return;
            }
            // Only asks the service to stop monitoring by item id, and the list follows through
            // the change event.
            DataManager.Instance.ChuringTool.StopMonitor(miEntity.MonitorItem.id);            
        }
        #region 更新UI方法
        private void MonitorItemData_MonitorItemDataChanged(object sender, SELREREX.TradePeak.Service.MonitorItemDataArgs e)
        {
            // BeginInvoke queues the update onto the UI thread, so the bound collection is changed
            // only there.
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                RefreshMonitorItemData(e.MonitorItemEntity, e.Action == DataCollectionChangedAction.Remove);
            }));
        }
        private void MonitorItemData_MonitorItemDataDeleted(object sender, SELREREX.TradePeak.Service.TradeUserIndexArgs e)
        {
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                DeleteMonitorItemDataByUserId(e.LogUserId);
            }));
        }
        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="mie"></param>
        private void RefreshMonitorItemData(MonitorItemEntity mie, bool isRemove)
        {
            // Computed before the search because it decides both whether a found row is kept and
            // whether a missing one is added.
            bool isAdd = FilterHandler(mie);
            bool isUpdated = false;
            for (int i = 0; i < MonitorItemList.Count; i++)
            {
                // Rows are matched by item id. For example, with rows for ids 3 and 5, a Remove
                // for 5 drops that row, and so does an update for 5 whose account no longer passes
                // the filter. A normal update for 5 swaps its MonitorItem, and an update for 8
                // that passes the filter is inserted at the top.
                if (MonitorItemList[i].MonitorItem.id.Equals(mie.MonitorItem.id))
                {
                    if (isRemove || !isAdd)
                    {
                        MonitorItemList.Remove(MonitorItemList[i]);
                    }
                    else
                    {
                        // Swaps only the MonitorItem, keeping the same entity object and grid row.
                        MonitorItemList[i].MonitorItem = mie.MonitorItem;
                    }
                    isUpdated = true;
                    break;
                }
            }
            if (!isUpdated)
            {
                // Items not yet in the list are shown only if they pass the filter.
                if (isAdd)//新增
                {
                    MonitorItemList.Insert(0, mie);
                    // Scrolls the grid so the new top row is visible.
                    view.ScrollGridToDataRow(mie);
                }
            }
        }
        /// <summary>
        /// 刷新帐户
        /// </summary>
        /// <param name="loginId"></param>
        private void DeleteMonitorItemDataByUserId(CppBllWrapper.InterLoginId loginId)
        {
            for (int i = 0; i < MonitorItemList.Count; i++)
            {
                if (MonitorItemList[i].MonitorItem.order.tradeAcc.userId.Equals(loginId))
                {
                    // The post-decrement keeps i on the same index, so the item that shifted into
                    // it is checked as well.
                    MonitorItemList.RemoveAt(i--);
                }
            }
        }
        #endregion

        #region 过滤方法
        /// <summary>
        /// 过滤资金
        /// </summary>
        private void FilterData()
        {
            // Starts from a fresh snapshot, so items hidden earlier can reappear when the linked
            // accounts change.
            ObservableCollection<MonitorItemEntity> monitorItemCol = LoadMonitorItemList();
            for (int i = 0; i < monitorItemCol.Count; i++)
            {
                if (!FilterHandler(monitorItemCol[i]))
                {
                    monitorItemCol.RemoveAt(i);
                    i--;
                }
            }
            MonitorItemList = monitorItemCol;
        }

        /// <summary>
        /// 过滤处理
        /// </summary>
        /// <param name="oe"></param>
        /// <returns></returns>
        private bool FilterHandler(object oe)
        {
            bool result = true;
            GangedMsg gangedMsg = GetGangedMsg();
            //自定义过滤
            MonitorItemEntity mieEntity = (MonitorItemEntity)oe;
            // With no linked message, or one without an account list, every item passes.
            if (gangedMsg != null)
            {
                if (gangedMsg.TradeAccounts != null)
                {
                    // Otherwise an item passes only if its order's tradeAcc equals the
                    // TradeAccount of one of the linked accounts.
                    result = gangedMsg.TradeAccounts.Any(o => o.TradeAccount.Equals(mieEntity.MonitorItem.order.tradeAcc));
                }
            }
            return result;
        }
        #endregion 

        /// <summary>
        /// Runs the base zoom handling, then asks the view to zoom its window.
        /// </summary>
        protected override void ZoomWindow()
        {
            base.ZoomWindow();
            view.ZoomWindow(true);
        }
    }
}
