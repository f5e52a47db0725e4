/*
 * Keeps a filtered, observable list of position rows for a grid, plus one summary row that totals
 * them. Rows start as a copy of DataManager.Instance.DataCenter.PsData.PositionList. Later changes
 * arrive through the PsData changed and deleted events, are queued on the UI dispatcher and are
 * applied one row at a time. Filter changes (account, category, chosen code list, covered rows,
 * linkage messages) rebuild the whole list through FilterData, and every path that alters the list
 * ends in UpdateSummaries. Grid and menu commands gather the selected rows' contract codes and
 * hand them to the view's windows or to linked panels; Cleanup must run to unhook the data events.
 */
using CppBllWrapper;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using System.Linq;
using System.Windows;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.TradePeak.Views.Futures;
using System.ComponentModel;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    /// <summary>
    /// Receives and sends linkage messages through its BaseGangedViewModel base. ReceiveGangedMsg
    /// reacts to account, contract and extra-data messages, and SelectPositionSizeCmdExecute sends
    /// contract selections.
    /// </summary>
    public class PositionListViewModel : BaseGangedViewModel
    {
        /// <summary>
        /// Owns the grid and child windows; used to scroll to tagged rows and to open or hide
        /// windows by ViewName.
        /// </summary>
        private IDataList view;

        /// <summary>
        /// When null, IsExistCodeList lets every contract through. When set, even to an empty list,
        /// only rows whose code string matches an entry pass, so an empty list hides all rows. A
        /// GangedType.Extra message replaces it.
        /// </summary>
        public List<CodeID> ChoseCodeList;//当前选择的合约列表（指向查询平仓单时的合约列表）
        /// <summary>
        /// When null, FilterByChoseTradeAccountInfo applies no account restriction. When set, only
        /// rows whose tradeAcc equals its TradeAccountEntity.TradeAccount pass. The shown code only
        /// reads it, so it must be set before the next FilterData.
        /// </summary>
        public TradeAccountInfo ChoseTradeAccountInfo;//当前选择的交易账户（指向查询平仓单时的交易账户）

        /// <summary>
        /// The event handlers post their work to Application.Current.Dispatcher. The position list
        /// is not loaded here but on the first read of PositionSizeList. pswViewModel must be
        /// non-null, because InitMenus adds entries to its QuoteMenus.
        /// </summary>
        public PositionListViewModel(IDataList view, PositionWizardViewModel pswViewModel)
        {
            this.view = view;
            PswViewModel = pswViewModel;

            DataManager.Instance.DataCenter.PsData.PositionSizeDataChanged += PsData_PositionSizeDataChanged;
            DataManager.Instance.DataCenter.PsData.PositionSizeDataDeleted += PsData_PositionSizeDataDeleted;
            LoadInitData();
        }

        #region Properties
        private RelayCommand<PositionSizeEntity> positionMakeOrderCommand;
        /// <summary>
        /// 反开数据操作命令
        /// </summary>
        public RelayCommand<PositionSizeEntity> PositionMakeOrderCommand
        {
            get
            {
                // Each command property creates its RelayCommand on the first read and returns
                // that same instance afterwards, so bindings and menu items share one object.
                return positionMakeOrderCommand ?? (positionMakeOrderCommand = new RelayCommand<PositionSizeEntity>(PositionMakeOrderCommandExecute));
            }
        }

        private RelayCommand<PositionSizeEntity> selectPositionSizeCmd;
        /// <summary>
        /// 选择一个合约
        /// </summary>
        public RelayCommand<PositionSizeEntity> SelectPositionSizeCmd
        {
            get
            {
                return selectPositionSizeCmd ?? (selectPositionSizeCmd = new RelayCommand<PositionSizeEntity>(SelectPositionSizeCmdExecute));
            }
        }

        private RelayCommand<object> selectPositionSizesCmd;
        /// <summary>
        /// 选择多个合约
        /// </summary>
        public RelayCommand<object> SelectPositionSizesCmd
        {
            get
            {
                return selectPositionSizesCmd ?? (selectPositionSizesCmd = new RelayCommand<object>(SelectPositionSizesCmdExecute));
            }
        }

        private RelayCommand<bool?> checkAllPositionCmd;
        /// <summary>
        /// 全选
        /// </summary>
        public RelayCommand<bool?> CheckAllPositionCmd
        {
            get
            {
                return checkAllPositionCmd ?? (checkAllPositionCmd = new RelayCommand<bool?>(CheckAllPositionCmdExecute));
            }
        }

        private RelayCommand<bool> checkAllLongPositionCmd;
        /// <summary>
        /// 全选
        /// </summary>
        public RelayCommand<bool> CheckAllLongPositionCmd
        {
            get
            {
                return checkAllLongPositionCmd ?? (checkAllLongPositionCmd = new RelayCommand<bool>(CheckAllLongPositionCmdExecute));
            }
        }

        private RelayCommand<bool> checkAllShortPositionCmd;
        /// <summary>
        /// 全选
        /// </summary>
        public RelayCommand<bool> CheckAllShortPositionCmd
        {
            get
            {
                return checkAllShortPositionCmd ?? (checkAllShortPositionCmd = new RelayCommand<bool>(CheckAllShortPositionCmdExecute));
            }
        }

        private RelayCommand showAdjustPositonCmd;
        /// <summary>
        /// 调整仓位
        /// </summary>
        public RelayCommand ShowAdjustPositonCmd
        {
            get
            {
                return showAdjustPositonCmd ?? (showAdjustPositonCmd = new RelayCommand(ShowAdjustPositonCmdExecute));
            }
        }

        private RelayCommand<object> addCustomQuoteCmd;
        /// <summary>
        /// 添加至自选行情
        /// </summary>
        public RelayCommand<object> AddCustomQuoteCmd
        {
            get
            {
                return addCustomQuoteCmd ?? (addCustomQuoteCmd = new RelayCommand<object>(AddCustomQuoteCmdExecute));
            }
        }

        private RelayCommand<object> calculatorWindowCmd;
        /// <summary>
        /// 头寸计算器
        /// </summary>
        public RelayCommand<object> CalculatorWindowCmd
        {
            get
            {
                return calculatorWindowCmd ?? (calculatorWindowCmd = new RelayCommand<object>(CalculatorExecute));
            }
        }

        private RelayCommand showKLineChartCmd;
        /// <summary>
        /// 显示K线
        /// </summary>

        public RelayCommand ShowKLineChartCmd
        {
            get
            {
                return showKLineChartCmd ?? (showKLineChartCmd = new RelayCommand(ShowKLineChartExecute));
            }
        }

        private RelayCommand showTimeSharingCmd;
        /// <summary>
        /// 显示分时图
        /// </summary>
        public RelayCommand ShowTimeSharingCmd
        {
            get
            {
                return showTimeSharingCmd ?? (showTimeSharingCmd = new RelayCommand(ShowTimeSharingExecute));
            }
        }

        private RelayCommand<string> filterCapitalCmd;
        /// <summary>
        /// 按交易账户过滤
        /// </summary>
        public RelayCommand<string> FilterCapitalCmd
        {
            get
            {
                return filterCapitalCmd ?? (filterCapitalCmd = new RelayCommand<string>(FilterCapitalCmdExecute));
            }
        }

        private RelayCommand<CategoryEntity> filterCategoryCmd;
        /// <summary>
        /// 按品种过滤
        /// </summary>
        public RelayCommand<CategoryEntity> FilterCategoryCmd
        {
            get
            {
                return filterCategoryCmd ?? (filterCategoryCmd = new RelayCommand<CategoryEntity>(FilterCategoryCmdExecute));
            }
        }

        /// <summary>
        /// Supplies the QuoteMenus collection that InitMenus and LoadCustomQuoteMIE fill.
        /// </summary>
        public PositionWizardViewModel PswViewModel { get; set; }

        private ObservableCollection<PositionSizeEntity> positionSizeList;
        public ObservableCollection<PositionSizeEntity> PositionSizeList
        {
            get
            {
                // The first read loads a copy and then runs FilterData. FilterData replaces
                // positionSizeList through the setter with a filtered copy, so the getter returns
                // the filtered list, not the one loaded just before.
                if (positionSizeList == null)
                {
                    positionSizeList = LoadPositionSizeList();
                    FilterData();
                }

                return positionSizeList;
            }
            set
            {
                // The setter swaps the whole collection, so after every FilterData the grid sees a
                // new instance rather than item-level changes.
                positionSizeList = value;
                this.RaisePropertyChanged("PositionSizeList");
            }
        }

        private bool isShowCoveredPosition;
        public bool IsShowCoveredPosition
        {
            get { return isShowCoveredPosition; }
            set
            {
                // The field is set before FilterData because FilterHandler reads
                // isShowCoveredPosition directly. False hides rows whose Long.total and
                // Short.total are both 0 or less.
                isShowCoveredPosition = value;
                FilterData();
                this.RaisePropertyChanged("IsShowCoveredPosition");
            }
        }

        /// <summary>
        /// 仓单的比例
        /// </summary>
        public List<int> PositionRatio
        {
            get
            {
                // Builds a new list on every read, always holding the four values 10, 30, 50 and
                // 100.
                return new List<int> { 10, 30, 50, 100 };
            }
        }

        private ObservableCollection<MenuItemEntity> positionListMenus = new ObservableCollection<MenuItemEntity>();
        /// <summary>
        /// 合约列表右键菜单集合
        /// </summary>
        public ObservableCollection<MenuItemEntity> PositionListMenus
        {
            get { return positionListMenus; }
            set { positionListMenus = value; }
        }

        /// <summary>
        /// 选中的平仓合约的集合
        /// </summary>
        public IList SelectedPositionSizes { get; set; }

        private bool showSummaries;
        /// <summary>
        /// UpdateSummaries sets this on the dispatcher: true when the totaled list has at least one
        /// row.
        /// </summary>
        public bool ShowSummaries
        {
            get { return showSummaries; }
            set
            {
                showSummaries = value;
                this.RaisePropertyChanged("ShowSummaries");
            }
        }

        /// <summary>
        /// The single summary entity. UpdateSummaries zeroes and refills its PositionSizeInfo
        /// fields in place instead of creating a new entity, so the object held by
        /// PositionSizeSummaries stays the same.
        /// </summary>
        PositionSizeEntity pseSummaries = new PositionSizeEntity();

        private ObservableCollection<PositionSizeEntity> positionSizeSummaries;

        public ObservableCollection<PositionSizeEntity> PositionSizeSummaries
        {
            get
            {
                // Lazily wraps pseSummaries in a one-item collection, so the summary grid shows
                // that shared instance unless the setter replaces the collection.
                if (positionSizeSummaries == null)
                {
                    positionSizeSummaries = new ObservableCollection<PositionSizeEntity>();
                    positionSizeSummaries.Add(pseSummaries);
                }
                return positionSizeSummaries;
            }
            set
            {
                positionSizeSummaries = value;
                this.RaisePropertyChanged("PositionSizeSummaries");
            }
        }

        private ObservableCollection<string> capitalList;
        public ObservableCollection<string> CapitalList
        {
            get
            {
                // Never returns null: the first read creates an empty collection, and
                // CategorylList below works the same way.
                return capitalList ?? (capitalList = new ObservableCollection<string>()) ;
            }

            set
            {
                capitalList = value;
                this.RaisePropertyChanged("CapitalList");
            }
        }

        private ObservableCollection<CategoryEntity> categoryList;
        public ObservableCollection<CategoryEntity> CategorylList
        {
            get
            {
                return categoryList ??(categoryList = new ObservableCollection<CategoryEntity>());
            }
            set
            {
                categoryList = value;
                this.RaisePropertyChanged("CategorylList");
            }
        }

        /// <summary>
        /// Each filter is off while its value is empty. FilterCapitalCmdExecute maps the "全部" entry
        /// to empty, and FilterCategoryCmdExecute stores CategoryID, which is empty for the "全部"
        /// row built in GetCategoryList.
        /// </summary>
        public string CurSelCapital = string.Empty;
        public string CurSelcategory = string.Empty;
        #endregion

        #region method
        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Cleanup()
        {
            // The PsData events hold delegates to this object. Unless they are removed, the
            // handlers keep running and this object stays reachable for as long as PsData does.
            base.Cleanup();
            DataManager.Instance.DataCenter.PsData.PositionSizeDataChanged -= PsData_PositionSizeDataChanged;
            DataManager.Instance.DataCenter.PsData.PositionSizeDataDeleted -= PsData_PositionSizeDataDeleted;
        }

        private void LoadInitData()
        {
            InitMenus();
        }

        /// <summary>
        /// 重载添加到行情菜单方法  FundDetailViewModel中
        /// </summary>
        /// <param name="quoteMenus"></param>
        public void LoadCustomQuoteMIE(ObservableCollection<MenuItemEntity> quoteMenus)
        {
            // Finds any earlier entry by its display text. Calling this again therefore removes
            // the old "添加到自选行情" item and appends a fresh one at the end, built from the current
            // custom quote groups.
            string quoteMieText = "添加到自选行情";
            var quoteMie = quoteMenus.Where(it => it.Text == quoteMieText);
            if (quoteMie != null && quoteMie.Count() > 0)
            {
                quoteMenus.Remove(quoteMie.FirstOrDefault());
            }

            MenuItemEntity mie = new MenuItemEntity()
            {
                Text = quoteMieText,
            };
            quoteMenus.Add(mie);

            if (SysGlobals.CustomQuoteList != null)
            {
                // Each custom quote group becomes a submenu item that runs AddCustomQuoteCmd with
                // that group's ID as its parameter.
                foreach (CustomQuoteItem cqItem in SysGlobals.CustomQuoteList)
                {
                    MenuItemEntity subMie = new MenuItemEntity()
                    {
                        Text = cqItem.Title,
                        ClickCommand = AddCustomQuoteCmd,
                        CmdParams = cqItem.ID
                    };
                    mie.SubMenuItems.Add(subMie);
                }
            }

            // When SysGlobals.CustomQuoteList is null or empty, the parent has no children and is
            // removed again, so no empty submenu appears.
            if (mie.SubMenuItems.Count <= 0)
            {
                quoteMenus.Remove(mie);
            }
        }

        /// <summary>
        /// The order of the Add calls sets the menu order: order panel, batch order, an item with
        /// no properties set, the two chart entries, the calculator, another empty item, and the
        /// custom quote entry last.
        /// </summary>
        private void InitMenus()
        {
            MenuItemEntity mie = new MenuItemEntity()
            {
                Text = "下单板",
                CmdParams = "下单板"
            };
            // The order-panel entry has no ClickCommand. Its only submenu item carries a new
            // PlaceOrder control as its Content.
            mie.SubMenuItems.Add(new MenuItemEntity()
            {
                Content = new PlaceOrder()
            });

            PswViewModel.QuoteMenus.Add(mie);

            // Like the order-panel entry, this one carries only Text and CmdParams and no
            // ClickCommand.
            MenuItemEntity mieGroupPlaceOrder = new MenuItemEntity()
            {
                Text = "批量下单",
                CmdParams = "批量下单"
            };
            PswViewModel.QuoteMenus.Add(mieGroupPlaceOrder);

            PswViewModel.QuoteMenus.Add(new MenuItemEntity() { });

            MenuItemEntity mie2 = new MenuItemEntity()
            {
                Text = "显示K线",
                ClickCommand = ShowKLineChartCmd
            };
            PswViewModel.QuoteMenus.Add(mie2);
            MenuItemEntity mie3 = new MenuItemEntity()
            {
                Text = "显示分时图",
                ClickCommand = ShowTimeSharingCmd
            };
            PswViewModel.QuoteMenus.Add(mie3);

            MenuItemEntity mieCalculator = new MenuItemEntity()
            {
                Text = "头寸计算",
                ClickCommand = CalculatorWindowCmd
            };
            PswViewModel.QuoteMenus.Add(mieCalculator);
            PswViewModel.QuoteMenus.Add(new MenuItemEntity() { });

            //添加自选合约到byID行情菜单
            LoadCustomQuoteMIE(PswViewModel.QuoteMenus);
        }

        /// <summary>
        /// 刷新汇总信息行
        /// </summary>
        /// <param name="summaryList"></param>
        private void UpdateSummaries(List<PositionSizeEntity> summaryList)
        {
            // A null list leaves the previous totals and ShowSummaries unchanged. An empty list
            // zeroes the totals and hides the summary row.
            if (summaryList == null)
                return;

            #region 初始化汇总信息

            // Every field is reset first because pseSummaries is reused across calls. Without the
            // reset, each refresh would add onto the previous totals.
            pseSummaries.PositionSizeInfo.holdProfit = 0;
            pseSummaries.PositionSizeInfo.totalPosition = 0;
            pseSummaries.PositionSizeInfo.netPosition = 0;
            pseSummaries.PositionSizeInfo.netMarketValue = 0;
            pseSummaries.PositionSizeInfo.netLever = 0;
            pseSummaries.PositionSizeInfo.netAbsLever = 0;
            pseSummaries.PositionSizeInfo.totalLever = 0;

            pseSummaries.PositionSizeInfo.Long.total = 0;
            pseSummaries.PositionSizeInfo.Long.marketValue = 0;
            pseSummaries.PositionSizeInfo.Long.lever = 0;
            pseSummaries.PositionSizeInfo.Long.profit = 0;

            pseSummaries.PositionSizeInfo.Short.total = 0;
            pseSummaries.PositionSizeInfo.Short.marketValue = 0;
            pseSummaries.PositionSizeInfo.Short.lever = 0;
            pseSummaries.PositionSizeInfo.Short.profit = 0;

            #endregion

            // Plain field-by-field sums over the given rows, lever fields included. Example: two
            // rows with holdProfit 120 and -20 and Long.total 3 and 0 give a summary holdProfit of
            // 100 and a Long.total of 3.
            foreach (PositionSizeEntity pse in summaryList)
            {
                pseSummaries.PositionSizeInfo.holdProfit += pse.PositionSizeInfo.holdProfit;
                pseSummaries.PositionSizeInfo.totalPosition += pse.PositionSizeInfo.totalPosition;
                pseSummaries.PositionSizeInfo.netPosition += pse.PositionSizeInfo.netPosition;
                pseSummaries.PositionSizeInfo.netMarketValue += pse.PositionSizeInfo.netMarketValue;
                pseSummaries.PositionSizeInfo.netLever += pse.PositionSizeInfo.netLever;
                pseSummaries.PositionSizeInfo.netAbsLever += pse.PositionSizeInfo.netAbsLever;
                pseSummaries.PositionSizeInfo.totalLever += pse.PositionSizeInfo.totalLever;

                pseSummaries.PositionSizeInfo.Long.total += pse.PositionSizeInfo.Long.total;
                pseSummaries.PositionSizeInfo.Long.marketValue += pse.PositionSizeInfo.Long.marketValue;
                pseSummaries.PositionSizeInfo.Long.lever += pse.PositionSizeInfo.Long.lever;
                pseSummaries.PositionSizeInfo.Long.profit += pse.PositionSizeInfo.Long.profit;

                pseSummaries.PositionSizeInfo.Short.total += pse.PositionSizeInfo.Short.total;
                pseSummaries.PositionSizeInfo.Short.marketValue += pse.PositionSizeInfo.Short.marketValue;
                pseSummaries.PositionSizeInfo.Short.lever += pse.PositionSizeInfo.Short.lever;
                pseSummaries.PositionSizeInfo.Short.profit += pse.PositionSizeInfo.Short.profit;
            }
            // The sums above run on the calling thread. Only the ShowSummaries change and the
            // reassignment below are queued on the UI dispatcher, after any work already queued
            // there.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                ShowSummaries = summaryList.Count > 0;

                if (ShowSummaries)
                {
                    // Assigning the info object back to its own property runs that property's
                    // setter again after its fields were changed in place.
                    pseSummaries.PositionSizeInfo = pseSummaries.PositionSizeInfo;
                }
            }));
        }

        /// <summary>
        /// 持仓数据刷新事件
        /// </summary>
        private void PsData_PositionSizeDataChanged(object sender, PositionSizeDataArgs e)
        {
            // The update is queued on Application.Current.Dispatcher, so the collection bound to
            // the grid changes only on the UI thread, whatever thread raises the event.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // A Remove action removes the matching row. Any other action updates, inserts or
                // removes the row depending on whether it passes the current filters.
                RefreshPositionData(e.PsEntity, e.Action == DataCollectionChangedAction.Remove);
            }));
        }

        /// <summary>
        /// 持仓数据删除事件
        /// </summary>
        private void PsData_PositionSizeDataDeleted(object sender, TradeUserIndexArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // Removes every shown row whose trade account userId equals e.LogUserId.
                DeletePositionSizeDataByUserId(e.LogUserId);
            }));
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<PositionSizeEntity> LoadPositionSizeList()
        {
            // Copies the data center's list into a new collection, so removals here never change
            // PsData.PositionList itself. The row entities are the same objects in both
            // collections.
            return new ObservableCollection<PositionSizeEntity>(DataManager.Instance.DataCenter.PsData.PositionList);
        }

        /// <summary>
        /// 增量刷新持仓数据
        /// </summary>
        /// <param name="pse">返回的持仓数据</param>
        /// <param name="isRemove">刷新方式：删除或者修改</param>
        private void RefreshPositionData(PositionSizeEntity pse, bool isRemove)
        {
            // Decides once, before the search, whether the incoming row passes the current
            // filters.
            bool isContains = FilterHandler(pse);
            bool isBreak = false;
            // Rows are matched by PositionSizeInfo.Identical, not by reference, and only the first
            // match is handled. Example: while covered rows are hidden, an update whose long and
            // short totals both dropped to 0 fails FilterHandler, so the matching row is removed.
            for (int i = 0; i < PositionSizeList.Count; i++)
            {
                if (PositionSizeList[i].PositionSizeInfo.Identical(pse.PositionSizeInfo))
                {
                    if (isRemove || !isContains)
                    {
                        PositionSizeList.Remove(PositionSizeList[i]);
                    }
                    else
                    {
                        // Replaces only the info object, so the existing entity keeps its place
                        // and its IsTag and check flags.
                        PositionSizeList[i].PositionSizeInfo = pse.PositionSizeInfo;
                    }

                    isBreak = true;
                    break;
                }
            }

            // With no match, the row is inserted at index 0, on top of the grid, when it passes
            // the filters; when it does not pass, the list stays as it is.
            if (!isBreak)
            {
                if (isContains)
                {
                    PositionSizeList.Insert(0, pse);
                }
            }

            // The summary is recomputed over all shown rows after each single-row change.
            UpdateSummaries(PositionSizeList.ToList());
        }

        /// <summary>
        /// 根据账户删除持仓数据
        /// </summary>
        /// <param name="loginId">账户</param>
        private void DeletePositionSizeDataByUserId(InterLoginId loginId)
        {
            // RemoveAt(i--) steps back after each removal so the row that slides into slot i is
            // still checked. Example: rows A, B, C with A and B on the account: i=0 removes A, i
            // goes to -1 then 0 and removes B, and then i=0 reaches C, which stays.
            for (int i = 0; i < PositionSizeList.Count; i++)
            {
                if (PositionSizeList[i].PositionSizeInfo.tradeAcc.userId.Equals(loginId))
                {
                    PositionSizeList.RemoveAt(i--);
                }
            }

            UpdateSummaries(PositionSizeList.ToList());
        }

        /// <summary>
        /// TradeAccount messages only trigger a refilter, because FilterHandler reads the linked
        /// accounts from GetGangedMsg at filter time. CodeID messages only highlight rows. For
        /// Extra, a non-null value of another type makes the cast throw, and null clears the code
        /// filter before the refilter. All other types are ignored.
        /// </summary>
        public override void ReceiveGangedMsg(GangedMsg gangedMsg)
        {
            switch (gangedMsg.GangedType)
            {
                case GangedType.TradeAccount:
                    FilterData();
                    break;
                case GangedType.CodeID:
                    TagRows(gangedMsg.ContractCodeId);
                    break;
                case GangedType.Extra:
                    ChoseCodeList = (List<CodeID>)gangedMsg.Extra;
                    FilterData();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 过滤持仓
        /// </summary>
        private void FilterData()
        {
            // Rebuilds from a fresh copy of the data center's list instead of filtering the shown
            // rows, so rows hidden earlier come back when a filter is relaxed.
            ObservableCollection<PositionSizeEntity> tmp = LoadPositionSizeList();
            for (int i = 0; i < tmp.Count; i++)
            {
                if (!FilterHandler(tmp[i]))
                {
                    // Stepping i back after RemoveAt keeps the next row, which moves into index i,
                    // from being skipped.
                    tmp.RemoveAt(i);
                    i--;
                }
            }

            // Assigning through the property raises the PositionSizeList change, so the grid
            // rebinds to the new collection.
            PositionSizeList = tmp;

            UpdateSummaries(PositionSizeList.ToList());
        }

        /// <summary>
        /// 过滤 持仓数据
        /// </summary>
        /// <param name="oe"></param>
        private bool FilterHandler(object oe)
        {
            // Runs the checks in a fixed order and returns false at the first one that fails:
            // request account, chosen code list, linked trade accounts, covered rows, capital
            // account, then category. The cast below throws for any non-null object that is not a
            // PositionSizeEntity.
            bool isValid = true;
            // Read on every call, so the linked account set in effect at filter time is the one
            // applied.
            GangedMsg gangedMsg = GetGangedMsg();
            PositionSizeEntity psEntity = (PositionSizeEntity)oe;

            //请求平仓的交易账户过滤
            isValid = isValid && FilterByChoseTradeAccountInfo(psEntity);
            if (!isValid)
                return isValid;

            //当前选择的合约列表过滤
            isValid = isValid && IsExistCodeList(psEntity.PositionSizeInfo.codeId);
            if (!isValid)
                return isValid;

            // With no message or no TradeAccounts, this check passes. With an empty TradeAccounts
            // list, Any returns false and every row is hidden.
            if (gangedMsg != null && gangedMsg.TradeAccounts != null)
            {
                isValid = isValid && gangedMsg.TradeAccounts.Any(o => o.TradeAccount.Equals(psEntity.PositionSizeInfo.tradeAcc));
                if (!isValid)
                    return isValid;
            }

            if (!isShowCoveredPosition)
            {
                // A row counts as covered when neither side has a positive total, for example
                // Long.total 0 and Short.total 0. Such rows show only while IsShowCoveredPosition
                // is true.
                isValid = isValid && (psEntity.PositionSizeInfo.Long.total > 0 || psEntity.PositionSizeInfo.Short.total > 0);
                if (!isValid)
                    return isValid;
            }

            //资金账户过滤
            if (!string.IsNullOrEmpty(CurSelCapital))
            {
                // String == is an ordinal, case-sensitive comparison, so the tradeId must match
                // the selected text exactly.
                isValid = isValid && psEntity.PositionSizeInfo.tradeAcc.tradeId == CurSelCapital;
                if (!isValid)
                    return isValid;
            }

            //品种过滤
            if (!string.IsNullOrEmpty(CurSelcategory))
            {
                // A row's category is derived from its contract code by
                // ContractPropertyEntity.GetCodeType and must equal the stored CategoryID.
                string codeitem = ContractPropertyEntity.GetCodeType(psEntity.PositionSizeInfo.codeId.code);
                isValid = isValid && codeitem == CurSelcategory;
            }

            return isValid;
        }

        /// <summary>
        /// 过滤请求平仓的交易账户
        /// </summary>
        /// <param name="psEntity"></param>
        /// <returns></returns>
        private bool FilterByChoseTradeAccountInfo(PositionSizeEntity psEntity)
        {
            // A null ChoseTradeAccountInfo means no restriction. Otherwise the TradeAccount's
            // Equals against the row's tradeAcc decides.
            bool isValid = true;
            if (ChoseTradeAccountInfo == null)
                return isValid;

            if (!ChoseTradeAccountInfo.TradeAccountEntity.TradeAccount.Equals(psEntity.PositionSizeInfo.tradeAcc))
                isValid = false;
            return isValid;
        }

        /// <summary>
        /// 当前合约列表中是否存在这个合约
        /// </summary>
        /// <param name="codeID"></param>
        /// <returns></returns>
        private bool IsExistCodeList(CodeID codeID)
        {
            // Compares codeId.code only, not the whole CodeID. Example: a null ChoseCodeList gives
            // true, an empty one gives false, and one holding an entry with the same code gives
            // true.
            bool isValid = false;
            if (ChoseCodeList != null)
            {
                foreach (CodeID codeid in ChoseCodeList)
                {
                    if (codeid.code.Equals(codeID.code))
                    {
                        isValid = true;
                        break;
                    }
                }
                return isValid;
            }

            isValid = true;
            return isValid;
        }

        /// <summary>
        /// 选中记录，并滚动条颁布
        /// </summary>
        /// <param name="codeId"></param>
        private void TagRows(CodeID codeId)
        {
            // Sets IsTag on every shown row whose codeId equals the given one and clears it on all
            // others, then scrolls to the first tagged row in list order. When no row matches, all
            // tags are cleared and nothing scrolls.
            PositionSizeEntity first = null;
            foreach (PositionSizeEntity psEntity in PositionSizeList)
            {
                if (psEntity.PositionSizeInfo.codeId.Equals(codeId))
                {
                    psEntity.IsTag = true;
                    if (first == null)
                        first = psEntity;
                }
                else
                    psEntity.IsTag = false;
            }

            if (first != null)
                view.ScrollGridToDataRow(first);
        }

        /// <summary>
        /// Runs the base zoom first, then asks the view to zoom and to hide windows with
        /// ViewName.None.
        /// </summary>
        protected override void ZoomWindow()
        {
            base.ZoomWindow();
            view.ZoomWindow(true);
            view.HideWindows(ViewName.None);
        }

        #region 数据过滤

        /// <summary>
        /// Keeps the capital account filter list in step with the current positions. It ensures a
        /// "全部" entry at index 0 when one is missing, appends each new non-empty tradeId once in
        /// first-seen order, and then removes entries that no position holds any more.
        /// </summary>
        public void GetCapitalAccount()
        {

            if (CapitalList == null)
            {
                CapitalList = new ObservableCollection<string>();
                CapitalList.Add("全部");
            }
            else
            {
                var listAllAccount = CapitalList.Where(item => item.Trim() == "全部");
                if (listAllAccount == null || listAllAccount.Count() <= 0)
                {
                    CapitalList.Insert(0, "全部");
                }
            }

            ObservableCollection<PositionSizeEntity> list = LoadPositionSizeList();
            // With no positions, it returns after ensuring "全部" and never reaches the pruning
            // pass, so older account entries stay.
            if (list == null || list.Count <= 0)
            { return; }
            foreach (PositionSizeEntity ps in list)
            {
                if (string.IsNullOrEmpty(ps.PositionSizeInfo.tradeAcc.tradeId))
                    continue;
                else
                {
                    // Exact string comparison, so each tradeId is added once even when many
                    // positions share it.
                    var item = CapitalList.Where(i => i == ps.PositionSizeInfo.tradeAcc.tradeId);
                    if (item == null || item.Count() <= 0)
                        CapitalList.Add(ps.PositionSizeInfo.tradeAcc.tradeId);
                }
            }

            //保持列表一致性
            for (int i = CapitalList.Count - 1; i >= 0; i--)
            {
                // Walking backward lets RemoveAt drop entries without shifting the ones not yet
                // checked. Example: [全部, A, B] with positions only on A: i=2 finds no B and
                // removes it, i=1 keeps A, and i=0 keeps 全部 through its own match.
                bool isExist = false;
                foreach (PositionSizeEntity ps in list)
                {
                    var contractProertyEntity = ContractPropertyEntity.GetCodeType(ps.PositionSizeInfo.codeId.code);
                    if (CapitalList[i] == ps.PositionSizeInfo.tradeAcc.tradeId || CapitalList[i].Trim() == "全部")
                    {
                        isExist = true;
                        break;
                    }
                }

                if (!isExist)
                {
                    CapitalList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Works like GetCapitalAccount for categories. It ensures a "全部" row with empty
        /// CategoryID, adds the source CategoryEntity for each category found among the positions,
        /// and drops categories no position uses. It returns without touching the list when
        /// ContractPropertyData.GetCategoryList(null) gives null or empty.
        /// </summary>
        public void GetCategoryList()
        {
            var list = ContractPropertyData.GetCategoryList(null);
            if (list == null || list.Count <= 0)
            { return; }

            if (CategorylList == null)
            {
                CategorylList = new ObservableCollection<CategoryEntity>();
                CategorylList.Add(new CategoryEntity() { CategoryID = string.Empty, Category = "全部" });
            }
            else
            {
                // The "全部" row is recognised by its trimmed empty CategoryID, not by its name.
                var listAll = CategorylList.Where(item => item.CategoryID.Trim() == string.Empty);
                if (listAll == null || listAll.Count() <= 0)
                {
                    CategorylList.Insert(0, new CategoryEntity() { CategoryID = string.Empty, Category = "全部" });
                }
            }

            ObservableCollection<PositionSizeEntity> items = LoadPositionSizeList();
            if (items == null || items.Count <= 0)
                return;

            foreach (PositionSizeEntity ps in items)
            {
                var contractProertyEntity = ContractPropertyEntity.GetCodeType(ps.PositionSizeInfo.codeId.code);
                if (string.IsNullOrEmpty(contractProertyEntity))
                    continue;
                else
                {
                    var cItem = CategorylList.Where(item => item.CategoryID == contractProertyEntity);
                    if (cItem == null || cItem.Count() <= 0)
                    {
                        // Only categories present in the source list are added, and the added
                        // object is the source list's own entity. A position whose code type has
                        // no matching entry adds nothing.
                        var catE = list.Where(item => item.CategoryID == contractProertyEntity);
                        if (catE != null && catE.Count() > 0)
                            CategorylList.Add(catE.FirstOrDefault());
                    }
                }
            }

            //保持品种列表数据正确性
            for (int i = CategorylList.Count - 1; i >= 0; i--)
            {
                // Here the items list is non-empty, so the empty-CategoryID row always survives.
                // Other rows stay only when some position's GetCodeType matches them.
                bool isExist = false;
                foreach (PositionSizeEntity ps in items)
                {
                    var catItem = ContractPropertyEntity.GetCodeType(ps.PositionSizeInfo.codeId.code);
                    if (CategorylList[i].CategoryID == catItem || string.IsNullOrEmpty(CategorylList[i].CategoryID))
                    {
                        isExist = true;
                        break;
                    }
                }

                if (!isExist)
                {
                    CategorylList.RemoveAt(i);
                }
            }
        }
        #endregion
        #endregion

        #region                          Command method

        /// <summary>
        /// 反开
        /// </summary>
        private void PositionMakeOrderCommandExecute(PositionSizeEntity pse)
        {
            // Opens the CoverPosition window with the chosen row as its data; a null parameter
            // does nothing.
            if (pse == null)
                return;

            view.ShowWindows(ViewName.CoverPosition, null, pse);
        }

        /// <summary>
        /// 选择一个合约
        /// </summary>
        /// <param name="pse"></param>
        private void SelectPositionSizeCmdExecute(PositionSizeEntity pse)
        {
            if (pse == null)
                return;

            // Sets group, contract and type on the message from GetGangedMsg and sends it. This is
            // the CodeID type that ReceiveGangedMsg handles with TagRows.
            GangedMsg gangedMsg = GetGangedMsg();
            gangedMsg.GroupIds = GroupIds;
            gangedMsg.ContractCodeId = pse.PositionSizeInfo.codeId;
            gangedMsg.GangedType = GangedType.CodeID;
            SendGangedMsg(gangedMsg);
        }

        private void SelectPositionSizesCmdExecute(object selectedPSList)
        {
            // Stores the grid's selection. A parameter that is not an IList stores null, and the
            // selection-based commands below then return without acting.
            SelectedPositionSizes = selectedPSList as IList;
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="isChecked"></param>
        private void CheckAllPositionCmdExecute(bool? isChecked)
        {
            // A null state flips each row's own flags, so a row with long checked and short
            // unchecked ends up the other way round. True or false sets both flags on every shown
            // row.
            if (isChecked == null)
            {
                foreach (PositionSizeEntity pse in PositionSizeList)
                {
                    pse.LongChecked = !pse.LongChecked;
                    pse.ShortChecked = !pse.ShortChecked;
                }
            }
            else
            {
                foreach (PositionSizeEntity pse in PositionSizeList)
                {
                    pse.LongChecked = isChecked.Value;
                    pse.ShortChecked = isChecked.Value;
                }
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="isChecked"></param>
        private void CheckAllLongPositionCmdExecute(bool isChecked)
        {
            // Affects only the rows now in PositionSizeList, not rows hidden by filters; the short
            // variant below behaves the same way.
            foreach (PositionSizeEntity pse in PositionSizeList)
            {
                pse.LongChecked = isChecked;
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="isChecked"></param>
        private void CheckAllShortPositionCmdExecute(bool isChecked)
        {
            foreach (PositionSizeEntity pse in PositionSizeList)
            {
                pse.ShortChecked = isChecked;
            }
        }

        /// <summary>
        /// 调整仓位
        /// </summary>
        private void ShowAdjustPositonCmdExecute()
        {
            view.ShowWindows(ViewName.AdjustPosition);
        }

        private void AddCustomQuoteCmdExecute(object customQuoteId)
        {
            if (SelectedPositionSizes == null)
            {
                return;
            }

            // This command and the three below it each collect the codeId of every selected
            // PositionSizeEntity and skip other objects. Several selected rows on the same
            // contract therefore give repeated codes.
            List<CodeID> codeIDs = new List<CodeID>();
            foreach (object obj in SelectedPositionSizes)
            {
                PositionSizeEntity pse = obj as PositionSizeEntity;
                if (pse != null)
                {
                    codeIDs.Add(pse.PositionSizeInfo.codeId);
                }
            }

            // The group ID is passed as text through string.Format, so a null parameter becomes an
            // empty string.
            CommonHelper.AddToCustomQuoteGroup(string.Format("{0}", customQuoteId), codeIDs);
        }

        private void CalculatorExecute(object customQuoteId)
        {
            if (SelectedPositionSizes == null)
            {
                return;
            }

            List<CodeID> codeIDs = new List<CodeID>();
            foreach (object obj in SelectedPositionSizes)
            {
                PositionSizeEntity pse = obj as PositionSizeEntity;
                if (pse != null)
                {
                    codeIDs.Add(pse.PositionSizeInfo.codeId);
                }
            }

            // A selection that is non-null but empty still opens the calculator, with an empty
            // code list.
            view.ShowWindows(ViewName.PositionCalculator, null, codeIDs);
        }

        private void ShowKLineChartExecute()
        {
            if (SelectedPositionSizes == null)
            {
                return;
            }

            List<CodeID> codeIDs = new List<CodeID>();
            foreach (object obj in SelectedPositionSizes)
            {
                PositionSizeEntity pse = obj as PositionSizeEntity;
                if (pse != null)
                {
                    codeIDs.Add(pse.PositionSizeInfo.codeId);
                }
            }

            // Uses the named argument data and leaves the other ShowWindows parameters at their
            // defaults.
            view.ShowWindows(ViewName.KLineChart, data: codeIDs);
        }

        private void ShowTimeSharingExecute()
        {
            if (SelectedPositionSizes == null)
            {
                return;
            }

            List<CodeID> codeIDs = new List<CodeID>();
            foreach (object obj in SelectedPositionSizes)
            {
                PositionSizeEntity pse = obj as PositionSizeEntity;
                if (pse != null)
                {
                    codeIDs.Add(pse.PositionSizeInfo.codeId);
                }
            }

            view.ShowWindows(ViewName.TimeSharingChart, null, codeIDs);
        }


        /// <summary>
        /// DataGrid导出CSV文件，导出后隐藏窗口
        /// </summary>
        private void DataGridExportCSVFileCmdExecute(object dataGridObj)
        {
            // Exports through the base implementation, then hides windows with ViewName.None.
            base.DataGridExportCSVFileCmdExecute(dataGridObj);
            view.HideWindows(ViewName.None);
        }

        private void ShowPositionWizzardExecute()
        {
            // Opens the wizard only when at least one row is selected.
            if (SelectedPositionSizes != null && SelectedPositionSizes.Count>0 )
            {
                view.ShowWindows(ViewName.ShowPositionWizzard);
            }
        }


        /// <summary>
        /// 按交易账户过滤
        /// </summary>
        /// <param name="ca"></param>
        private void FilterCapitalCmdExecute(string ca)
        {
            //选择的账户
            CurSelCapital = ca == "全部" ? string.Empty : ca;
            // Choosing "全部" turns the account filter off. A null parameter does the same, because
            // FilterHandler treats null and empty alike.
            FilterData();
        }
        /// <summary>
        /// 按品种过滤
        /// </summary>
        /// <param name="obj"></param>
        private void FilterCategoryCmdExecute(CategoryEntity obj)
        {
            // A null category leaves the current category filter as it is. Choosing the "全部" row
            // stores an empty CategoryID, which turns the filter off.
            if (obj == null)
                return;

            //选择的品种
            CurSelcategory = obj.CategoryID;
            FilterData();
        }
        #endregion
    }
}
