/*
 * Keeps a filtered, UI-bound copy of the data center's model-trading entries and applies cancel
 * commands to them. The collection is built lazily from a snapshot of the data center list and
 * trimmed by FilterHandler. FilterData rebuilds it whenever a trade-account linked message
 * arrives. Change and delete events from the data center are queued onto the UI dispatcher. There
 * they update rows in place, insert new rows at the top, or drop all rows of a logged-out user.
 * Cancel commands only call the cancel service, and the rows change later when the resulting
 * events come back.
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
    /// 模式单列表ViewModel
    /// </summary>
    public class ModelTradingListViewModel : BaseGangedViewModel
    {
        /// <summary>
        /// When set, only entries whose tradeAccId equals this account's TradeAccount pass the
        /// filter, and null turns this check off. Assigning it does not rebuild the list by itself;
        /// it takes effect on the next FilterData call or refresh.
        /// </summary>
        public SELREREX.TradePeak.Models.TradeAccountInfo ChoseTradeAccountInfo;
        /// <summary>
        /// Used to show the confirm dialog, scroll the grid to a newly inserted row and zoom the
        /// window.
        /// </summary>
        private IDataList view;
        public ModelTradingListViewModel(IDataList view)
        {
            this.view = view;
            // The data center singleton keeps these handlers, and so this view model, reachable
            // until Cleanup removes them.
            DataManager.Instance.DataCenter.ModelTradeData.ModelTradingDataEntityDataChanged += ModelTradeData_ModelTradingDataEntityDataChanged;
            DataManager.Instance.DataCenter.ModelTradeData.ModelTradingDataEntityDataDeleted += ModelTradeData_ModelTradingDataEntityDataDeleted;
        }
        public override void Cleanup()
        {
            base.Cleanup();
            // Removes the same handlers added in the constructor, so no further data center events
            // reach this list.
            DataManager.Instance.DataCenter.ModelTradeData.ModelTradingDataEntityDataChanged -= ModelTradeData_ModelTradingDataEntityDataChanged;
            DataManager.Instance.DataCenter.ModelTradeData.ModelTradingDataEntityDataDeleted -= ModelTradeData_ModelTradingDataEntityDataDeleted;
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
        /// <summary>
        /// Backing field, where null means not loaded yet; the getter uses that as its trigger to
        /// load.
        /// </summary>
        private ObservableCollection<ModelTradingDataEntity> modelTradingDataEntityList;
        /// <summary>
        /// 模式单列表数据 
        /// </summary>
        public ObservableCollection<ModelTradingDataEntity> ModelTradingDataEntityList
        {
            get
            {
                // The first read loads a full snapshot, then FilterData replaces it with a
                // filtered one through the setter, so the caller gets the filtered collection.
                if (modelTradingDataEntityList == null)
                {
                    modelTradingDataEntityList = LoadModelTradingDataEntityList();
                    FilterData();
                }
                return modelTradingDataEntityList;
            }
            set
            {
                modelTradingDataEntityList = value;
                // Replacing the whole collection has to notify, since the grid is bound to the
                // collection instance and not only to its items.
                RaisePropertyChanged("ModelTradingDataEntityList");
            }
        }
        private RelayCommand<ModelTradingDataEntity> delModelTradingDataEntityCmd;
        /// <summary>
        /// 删除model单
        /// </summary>
        public RelayCommand<ModelTradingDataEntity> DelModelTradingDataEntityCmd
        {
            get
            {
                // Created on first request and reused afterwards, so bindings always see the same
                // command instance.
                return delModelTradingDataEntityCmd ?? (delModelTradingDataEntityCmd = new RelayCommand<ModelTradingDataEntity>(DelModelTradingDataEntityCmdExecute));
            }
        }
        private RelayCommand cancelAllModelTradingDataEntityCmd;
        /// <summary>
        /// 全部cancel model
        /// </summary>
        public RelayCommand CancelAllModelTradingDataEntityCmd
        {
            get
            {
                return cancelAllModelTradingDataEntityCmd ?? (cancelAllModelTradingDataEntityCmd = new RelayCommand(CancelAllModelTradingDataEntityCmdExecute));
            }
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// 实例化ModelTradingDataEntity集合
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<ModelTradingDataEntity> LoadModelTradingDataEntityList()
        {
            // Copies the current entries into a new collection, so filtering or inserting rows
            // here never changes the data center's own list.
            return new ObservableCollection<ModelTradingDataEntity>(DataManager.Instance.DataCenter.ModelTradeData.ModelTradingDataEntityList);
        }
        #endregion
        /// <summary>
        /// 删除model单
        /// </summary>
        /// <param name="mtdEntity"></param>
        private void DelModelTradingDataEntityCmdExecute(ModelTradingDataEntity mtdEntity)
        {
            // A null parameter, such as a command fired with no selected row, is ignored.
            if (mtdEntity == null)
            {
                return;
            }
            // Only asks the service to cancel by strategy id, and the row is updated when the data
            // center raises its change event.
            DataManager.Instance.ModelTradingClr.CancelByStrategyId(mtdEntity.ModelTradingData.strategyId);
        }

        /// <summary>
        /// 全部取消model单
        /// </summary>
        private void CancelAllModelTradingDataEntityCmdExecute()
        {
            // With an empty list no dialog is shown and nothing is cancelled.
            if (ModelTradingDataEntityList.Count > 0)
            {
                var msg = string.Format("您确定要停止所有模式单？");          

                // ShowWindows returns a nullable bool, so both false and null, as when the dialog
                // is dismissed, abort.
                if (view.ShowWindows(ViewName.ConfirmDialog, msg) != true)
                {
                    return;
                }

                // Walks the filtered list, so only rows visible under the current account filters
                // are cancelled. No rows are removed during the loop, because the resulting events
                // are queued on the dispatcher.
                foreach (var model in ModelTradingDataEntityList)
                {
                    // Only opening or tracking entries are cancelled, and rows in any other status
                    // are skipped.
                    if (model.ModelTradingData.status == CppBllWrapper.ModelTradingStatus.kModelTradingOpening || model.ModelTradingData.status == CppBllWrapper.ModelTradingStatus.kModelTradingTracking)
                    {
                        DelModelTradingDataEntityCmdExecute(model);
                    }
                }
            }
        }

        #region 更新UI方法
        private void ModelTradeData_ModelTradingDataEntityDataChanged(object sender, SELREREX.TradePeak.Service.ModelTradingDataArgs e)
        {
            // BeginInvoke queues the work on the UI thread, so the bound collection is changed
            // only there and the raising thread does not wait.
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                RefreshModelTradingDataEntityData(e.ModelTradingDataEntity, e.Action == DataCollectionChangedAction.Remove);
            }));
        }
        /// <summary>
        /// Handles the removal of a login's data, carrying the login id in LogUserId.
        /// </summary>
        private void ModelTradeData_ModelTradingDataEntityDataDeleted(object sender, SELREREX.TradePeak.Service.TradeUserIndexArgs e)
        {
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                DeleteModelTradingDataEntityDataByUserId(e.LogUserId);
            }));
        }
        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="mtde"></param>
        private void RefreshModelTradingDataEntityData(ModelTradingDataEntity mtde, bool isRemove)
        {
            // An entry that fails the account filters is ignored, so it is neither inserted nor
            // updated.
            if (!FilterHandler(mtde))
            {
                return;
            }
            // Rows are matched by strategyId. For example, with rows for ids 7 and 9, an update
            // for 9 replaces that row's ModelTradingData, while one for 12 is inserted at the top.
            bool isUpdated = false;
            for (int i = 0; i < ModelTradingDataEntityList.Count; i++)
            {
                if (ModelTradingDataEntityList[i].ModelTradingData.strategyId == mtde.ModelTradingData.strategyId)
                {
                    // Only the ModelTradingData is swapped, keeping the same entity object in the
                    // collection and its grid row.
                    ModelTradingDataEntityList[i].ModelTradingData = mtde.ModelTradingData;
                    isUpdated = true;
                    break;
                }
            }
            if (!isUpdated)
            {
                // New entries go to index 0 and the grid scrolls to them so they are visible.
                ModelTradingDataEntityList.Insert(0, mtde);
                view.ScrollGridToDataRow(mtde);
            }
        }

        /// <summary>
        /// 刷新帐户
        /// </summary>
        /// <param name="loginId"></param>
        private void DeleteModelTradingDataEntityDataByUserId(CppBllWrapper.InterLoginId loginId)
        {
            for (int i = 0; i < ModelTradingDataEntityList.Count; i++)
            {
                if (ModelTradingDataEntityList[i].ModelTradingData.tradeAccId.userId.Equals(loginId))
                {
                    // The post-decrement keeps i on the same index after a removal, so the item
                    // that shifted down is checked too. For rows [A(u1), B(u1), C(u2)] and login
                    // u1, A and B are removed and C stays.
                    ModelTradingDataEntityList.RemoveAt(i--);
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
            // Starts from a fresh snapshot rather than the current list, so rows filtered out
            // earlier can come back when the filters change.
            ObservableCollection<ModelTradingDataEntity> modelsCol = LoadModelTradingDataEntityList();
            for (int i = 0; i < modelsCol.Count; i++)
            {
                if (!FilterHandler(modelsCol[i]))
                {
                    modelsCol.RemoveAt(i);
                    i--;
                }
            }
            // Assigning through the setter raises the change notification for the new collection.
            ModelTradingDataEntityList = modelsCol;
        }

        /// <summary>
        /// 过滤处理
        /// </summary>
        /// <param name="oe"></param>
        /// <returns></returns>
        private bool FilterHandler(object oe)
        {
            bool result = true;
            // The linked message comes from the base class and carries the selected trade
            // accounts, if any.
            GangedMsg gangedMsg = GetGangedMsg();
            //自定义过滤
            ModelTradingDataEntity mtdEntity = (ModelTradingDataEntity)oe;

            //是否要根据所选择的账户进行过滤
            result = result && FilterByChoseTradeAccountInfo(mtdEntity);
            // The chosen-account check comes first, and when it fails the linked accounts are not
            // consulted.
            if (!result)
            {
                return result;
            }
            if (gangedMsg != null)
            {
                if (gangedMsg.TradeAccounts != null)
                {
                    // An entry passes only if one of the linked accounts' TradeAccount equals its
                    // tradeAccId. When the message or its account list is null, every entry that
                    // passed the first check passes.
                    result = gangedMsg.TradeAccounts.Any(o => o.TradeAccount.Equals(mtdEntity.ModelTradingData.tradeAccId));
                }
            }
            return result;
        }

        /// <summary>
        /// 用户所选择的账户相关联的数据
        /// </summary>
        /// <param name="mtdEntity"></param>
        /// <returns></returns>
        private bool FilterByChoseTradeAccountInfo(ModelTradingDataEntity mtdEntity)
        {
            bool result = true;
            if (ChoseTradeAccountInfo == null)
                return result;
            if (!ChoseTradeAccountInfo.TradeAccountEntity.TradeAccount.Equals(mtdEntity.ModelTradingData.tradeAccId))
                result = false;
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
