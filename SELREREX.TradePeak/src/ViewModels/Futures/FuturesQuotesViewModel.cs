/*
 * Shows a live quotes grid for one exchange, or for one custom group of contracts when exch is
 * CUSTOM, narrowed by the selected category. The constructor subscribes to the data center's tick
 * and contract property events and to messenger messages, fills the shared QuoteMenus context
 * menu, and loads rows. LoadTickDeelpLevelList reads the data center dictionaries under their lock
 * and replaces TickDeepLevelList on the UI dispatcher, then selects a row and can broadcast its
 * code to linked windows. Live events go through IsUpdate to find each tick's row, which is then
 * updated in place or appended. Menu commands collect the codes in MulItems and ask the view to
 * open windows or dialogs, and Cleanup unhooks the data center events.
 */
#region using
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using SELREREX.Utility.Common;

using CppBllWrapper;

using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.TradePeak.Views.Futures;
using SELREREX.TradePeak.Common;


#endregion using

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class FuturesQuotesViewModel : BaseGangedViewModel
    {
        #region Fields
        /// <summary>
        /// Exchange whose contracts this grid shows; CUSTOM switches every lookup to the custom
        /// group held in CustomCpeList instead of the exchange dictionaries.
        /// </summary>
        ExchangePlace? exch = ExchangePlace.CUSTOM;       
        private IFuturesQuotesView view;
        /// <summary>
        /// Code carried by the last custom quote message; after a reload the row with this code
        /// becomes the selection. CodeID is a value type, so until a message arrives its code is
        /// null and the last row is chosen instead.
        /// </summary>
        private CodeID msgCodeId;
        /// <summary>
        /// ID of the custom group this grid shows; empty when the grid shows an exchange, and then
        /// no custom quote message is registered.
        /// </summary>
        private string customQuoteID = string.Empty;      
        /// <summary>
        /// Owns the QuoteMenus collection that InitLoadMenus fills and the MenuItemClickCmd used by
        /// the order entries, so it must be set before the menus are built.
        /// </summary>
        public PlaceOrderWizardViewModel PlaceOrderWizardVM;
        #endregion Fields

        #region RelayCommands
        
        /// <summary>
        /// Each command here is created on first read and cached in its backing field, so every
        /// binding gets the same instance.
        /// </summary>
        private RelayCommand showCustomQuotesCmd = null;
        public RelayCommand ShowCustomQuotesCmd
        {
            get
            {
                return showCustomQuotesCmd ?? (showCustomQuotesCmd = new RelayCommand(ShowCustomQuotesExecute));
            }
        }
        private RelayCommand<object> menuAddCQClickCmd = null;
        public RelayCommand<object> MenuAddCQClickCmd
        {
            get
            {
                return menuAddCQClickCmd ?? (menuAddCQClickCmd = new RelayCommand<object>(MenuAddCQClickCmdExecute));
            }
        }

        private RelayCommand<object> calculatorWindowCmd = null;
        public RelayCommand<object> CalculatorWindowCmd
        {
            get
            {
                return calculatorWindowCmd ?? (calculatorWindowCmd = new RelayCommand<object>(CalculatorWindowCmdExecute));
            }
        }
        private RelayCommand<object> klineWindowCmd = null;
        public RelayCommand<object> KlineWindowCmd
        {
            get
            {
                return klineWindowCmd ?? (klineWindowCmd = new RelayCommand<object>(KlineWindowExecute));
            }
        }
        private RelayCommand<object> timeSharingWindowCmd = null;
        public RelayCommand<object> TimeSharingWindowCmd
        {
            get
            {
                return timeSharingWindowCmd ?? (timeSharingWindowCmd = new RelayCommand<object>(TimeSharingWindowExecute));
            }
        }

        private RelayCommand<object> queryPositionCmd = null;
        public RelayCommand<object> QueryPositionCmd
        {
            get
            {
                return queryPositionCmd ?? (queryPositionCmd = new RelayCommand<object>(QueryPositionCmdExecute));
            }
        }

        private RelayCommand<object> menuItemDeleteCmd = null;
        public RelayCommand<object> MenuItemDeleteCmd
        {
            get
            {
                return menuItemDeleteCmd ?? (menuItemDeleteCmd = new RelayCommand<object>(MenuItemDeletekExecute));
            }
        }

        private RelayCommand<object> menuItemTopCmd;
        public RelayCommand<object> MenuItemTopCmd
        {
            get
            {
                return menuItemTopCmd ?? (menuItemTopCmd = new RelayCommand<object>(MenuItemTopExecute));
            }
        }

        private RelayCommand<TickDeepLevelEntity> selecTickCmd = null;
        public RelayCommand<TickDeepLevelEntity> SelecTickCmd
        {
            get
            {
                return selecTickCmd ?? (selecTickCmd = new RelayCommand<TickDeepLevelEntity>(SelecTickCmdExecute));
            }
        }

        private RelayCommand<object> mulSelectedCmd = null;
        public RelayCommand<object> MulSelectedCmd
        {
            get
            {
                return mulSelectedCmd ?? (mulSelectedCmd = new RelayCommand<object>(MulSelectedExecute));
            }
        }

        
        private RelayCommand<object> columnShowCmd = null;
        public RelayCommand<object> ColumnShowCmd
        {
            get
            {
                return columnShowCmd ?? (columnShowCmd = new RelayCommand<object>(ColumnShowExecute));
            }
        }

        private RelayCommand<object> exportCSVFileCmd = null;
        public RelayCommand<object> ExportCSVFileCmd
        {
            get
            {
                return exportCSVFileCmd ?? (exportCSVFileCmd = new RelayCommand<object>(ExportCSVFileCmdExecute));
            }
        }

        private RelayCommand<object> saveDefSortClickCmd = null;
        public RelayCommand<object> SaveDefSortClickCmd
        {
            get
            {
                return saveDefSortClickCmd ?? (saveDefSortClickCmd = new RelayCommand<object>(SaveDefSortClickCmdExecute));
            }
        }

        private RelayCommand<object> restoreDefSortClickCmd = null;
        public RelayCommand<object> RestoreDefSortClickCmd
        {
            get
            {
                return restoreDefSortClickCmd ?? (restoreDefSortClickCmd = new RelayCommand<object>(RestoreDefSortClickCmdExecute));
            }
        }

        private RelayCommand saveQuoteDataCmd = null;
        public RelayCommand SaveQuoteDataCmd
        {
            get
            {
                return saveQuoteDataCmd ?? (saveQuoteDataCmd = new RelayCommand(SaveQuoteDataCmdExecute));
            }
        }

        private RelayCommand loadQuoteDataCmd= null;
        public RelayCommand LoadQuoteDataCmd
        {
            get
            {
                return loadQuoteDataCmd ?? (loadQuoteDataCmd = new RelayCommand(LoadQuoteDataCmdExecute));
            }
        }

        #endregion //RelayCommands

        #region Properties
        public string CustomQuoteID
        {
            get
            {
                return customQuoteID;
            }
        }

        private List<ContractPropertyEntity> customCpeList = null;
        /// <summary>
        /// 自选合约
        /// </summary>
        public List<ContractPropertyEntity> CustomCpeList
        {
            get
            {
                // Never returns null: a null backing field is replaced by an empty list on read,
                // which the custom-mode loops in IsUpdate and LoadTickDeelpLevelList rely on.
                return customCpeList ?? (customCpeList = new List<ContractPropertyEntity>());
            }
            set
            {
                customCpeList = value;
            }
        }

        private ObservableCollection<CategoryEntity> categoryList = null;
        /// <summary>
        /// 交易所下合约类别列表
        /// </summary>
        public ObservableCollection<CategoryEntity> CategoryList
        {
            get
            {                
                // Built on first read; LoadCategoryList assigns through the setter, so the change
                // notification is raised even on this lazy path.
                if (categoryList == null)
                {
                    LoadCategoryList(exch);
                }
                return categoryList;
            }
            set
            {
                categoryList = value;
                RaisePropertyChanged("CategoryList");
            }
        }

        /// <summary>
        /// Grid rows; the loaders and the live update handlers change them inside
        /// Dispatcher.BeginInvoke so the bound collection is edited on the UI thread.
        /// </summary>
        private LockableCollection<TickDeepLevelEntity> tickDeepLevelList = new LockableCollection<TickDeepLevelEntity>();
        /// <summary>
        /// 行情列表
        /// </summary>
        public LockableCollection<TickDeepLevelEntity> TickDeepLevelList
        {
            get
            {
                return tickDeepLevelList;
            }
            set
            {
                tickDeepLevelList = value;
                RaisePropertyChanged("TickDeepLevelList");
            }
        }

        private TickDeepLevelEntity quoteSelectedTick = null;
        /// <summary>
        /// 当前选中的行情数据
        /// </summary>
        public TickDeepLevelEntity QuoteSelectedTick
        {
            get { return quoteSelectedTick; }
            set { quoteSelectedTick = value; RaisePropertyChanged("QuoteSelectedTick"); }
        }

        /// <summary>
        /// 当前选中的行情类别
        /// </summary>
        public CategoryEntity selectedCategory = null;
        public CategoryEntity SelectedCategory
        {
            get
            {
                return selectedCategory;
            }
            set
            {
                // Setting the same instance again does nothing, so rebinding the current item does
                // not reload; any other value, null included, reloads rows and categories for the
                // current exchange.
                if (selectedCategory == value)
                    return;
                selectedCategory = value;               
             
                RaisePropertyChanged("SelectedCategory");
                InitLoadData(exch, SelectedCategory);
            }
        }

        /// <summary>
        /// Items selected in the grid; set from the view through MulSelectedCmd and reset to the
        /// single selected row after every load.
        /// </summary>
        private IList mulItems = null;
        /// <summary>
        /// 行情列表多选
        /// </summary>
        public IList MulItems
        {
            get
            {
                return mulItems;
            }
            set
            {
                mulItems = value;
            }
        }
        #endregion Properties
     
        #region Constructors
        public FuturesQuotesViewModel(IFuturesQuotesView view, ExchangePlace? exchangePlace, CategoryEntity category, string customQuoteID, PlaceOrderWizardViewModel poWizardVM)
        {
            // Order matters: view, exch and customQuoteID are set before SelectedCategory, because
            // a non-null category makes the setter load data at once and that load reads all
            // three. The early load runs before InitCustomQuoteList, so in custom mode it sees an
            // empty custom list; the InitLoadData call at the end loads again with the group in
            // place.
            this.view = view;
            this.exch = exchangePlace;
            this.customQuoteID = customQuoteID; 
            this.SelectedCategory = category;
            this.PlaceOrderWizardVM = poWizardVM;
            #region 註冊Message
            // Subscribing ties this instance to the data center's lifetime until Cleanup removes
            // both handlers.
            DataManager.Instance.DataCenter.MarketDataDeepLevelData.DataDeepLevelDataChanged += MarketDataDeepLevelData_DataDeepLevelDataChanged;
            DataManager.Instance.DataCenter.MarketDataDeepLevelData.ContractPropertyChanged += MarketDataDeepLevelData_ContractPropertyChanged;
            if (!string.IsNullOrEmpty(customQuoteID))
            {
                // Only a custom group view listens for custom quote changes; the CodeID in the
                // message picks the row to select after the reload.
                Messenger.Default.Register<CodeID>(this, MessageIDs.CustomQuote, ReloadLoadData);
            }
            // Keyboard messages go to every registered view; ReceiveKeyboardMessage drops those
            // sent for another instance.
            Messenger.Default.Register<KeyboardMessage>(this, MessageIDs.KeyBoardSprite, ReceiveKeyboardMessage);
            #endregion 註冊Message
            // PlaceOrderWizardVM is already set, which the menu builders need because they append
            // to its QuoteMenus.
            InitLoadMenus(exch);
            InitLoadMenusForTest();
            // The custom list must be loaded before this final InitLoadData, which filters by it
            // in custom mode.
            InitCustomQuoteList(this.customQuoteID);
            InitLoadData(exch, SelectedCategory);
        }
      
        #endregion Constructors

        #region Methods  
        

        public override void Cleanup()
        {
            base.Cleanup();
            // Removes the two data center handlers added in the constructor, so the data center
            // stops calling into this instance once the view is gone.
            DataManager.Instance.DataCenter.MarketDataDeepLevelData.DataDeepLevelDataChanged -= MarketDataDeepLevelData_DataDeepLevelDataChanged;
            DataManager.Instance.DataCenter.MarketDataDeepLevelData.ContractPropertyChanged -= MarketDataDeepLevelData_ContractPropertyChanged;
            Messenger.Default.Unregister<List<CodeID>>(this, MessageIDs.CustomQuote);
            Messenger.Default.Unregister<KeyboardMessage>(this, MessageIDs.KeyBoardSprite);
        }
        /// <summary>
        /// 加载自选行情菜单
        /// </summary>
        /// <param name="quoteMenus"></param>
        public void LoadCustomQuoteMIE(ObservableCollection<SELREREX.TradePeak.Models.MenuItemEntity> quoteMenus)
        {
            // Rebuilds the add-to-custom-group entry with one sub entry per custom group that this
            // grid does not already show.
            string quoteMieText = "添加到自选行情";
            // An earlier copy of the entry is removed first, so calling this again rebuilds it
            // instead of adding a second one; only the first match is removed.
            var quoteMie = quoteMenus.Where(it => it.Text == quoteMieText);
            if (quoteMie != null && quoteMie.Count() > 0)
            {
                quoteMenus.Remove(quoteMie.FirstOrDefault());
            }
            MenuItemEntity menuMain = new MenuItemEntity()
            {
                Text = quoteMieText,
            };
            // Inserted at index 0 so it heads the menu.
            quoteMenus.Insert(0, menuMain);

            if (SysGlobals.CustomQuoteList != null)
            {
                foreach (var item in SysGlobals.CustomQuoteList)
                {
                    MenuItemEntity mieCustom = new MenuItemEntity()
                    {
                        Text = item.Title,
                        ClickCommand = MenuAddCQClickCmd,
                        CmdParams = item.ID,
                    };
                    // The group on screen is left out. Example: groups A and B with customQuoteID
                    // A give one sub entry, B, whose CmdParams carries B's ID to
                    // MenuAddCQClickCmdExecute.
                    if (customQuoteID != item.ID)
                        menuMain.SubMenuItems.Add(mieCustom);
                }
            }
            // With no other group to offer, for example a single group that is the one on screen,
            // the header entry is removed again.
            if (menuMain.SubMenuItems.Count <= 0)
            {
                quoteMenus.Remove(menuMain);
            }
        }
        /// <summary>
        /// InitLoadMenus
        /// </summary>
        /// <param name="exchangePlace"></param>
        private void InitLoadMenus(ExchangePlace? exchangePlace)
        {      
            // Appends the rest of the context menu after the custom group entry; entries are added
            // in display order.
            MenuItemEntity mientity = null; 
            // 添加到自选行情
            LoadCustomQuoteMIE(PlaceOrderWizardVM.QuoteMenus);
            // Delete, move-to-top and save-default-sort apply only to a custom group, whose order
            // the user controls; delete and top carry the group ID as their parameter.
            if (exchangePlace == ExchangePlace.CUSTOM)
            {
                mientity = new MenuItemEntity()
                {
                    Text = "删除",
                    ClickCommand = MenuItemDeleteCmd,
                    CmdParams = CustomQuoteID
                };
                PlaceOrderWizardVM.QuoteMenus.Add(mientity);

                mientity = new MenuItemEntity()
                {
                    Text = "置顶",
                    ClickCommand = MenuItemTopCmd,
                    CmdParams = CustomQuoteID
                };
                PlaceOrderWizardVM.QuoteMenus.Add(mientity);

                mientity = new MenuItemEntity()
                {
                    Text = "保存为默认排序",
                    ClickCommand =SaveDefSortClickCmd,
                };
                PlaceOrderWizardVM.QuoteMenus.Add(mientity);
            }

            // Restore-default-sort is offered for every grid, exchange or custom.
            mientity = new MenuItemEntity()
            {
                Text = "恢复默认排序",
                ClickCommand =RestoreDefSortClickCmd,
            };
            PlaceOrderWizardVM.QuoteMenus.Add(mientity);


            mientity = new MenuItemEntity()
            {
                Text = "自选行情设置",
                ClickCommand = ShowCustomQuotesCmd
            };
            PlaceOrderWizardVM.QuoteMenus.Add(mientity);
            // A MenuItemEntity with no text and no command is appended between groups of entries;
            // the same is done after the order and window groups.
            PlaceOrderWizardVM.QuoteMenus.Add(new MenuItemEntity());

            // Order entries go to the wizard's own command and pass their own text as the command
            // parameter.
            mientity = new MenuItemEntity()
            {
                Text = "即时下单",
                ClickCommand = PlaceOrderWizardVM.MenuItemClickCmd,
                CmdParams = "即时下单",
            };
            PlaceOrderWizardVM.QuoteMenus.Add(mientity);

            mientity = new MenuItemEntity()
            {
                Text = "触发单",
                IsCheckable =true,
                ClickCommand = PlaceOrderWizardVM.MenuItemClickCmd,
                CmdParams = "触发单",
            };
            PlaceOrderWizardVM.QuoteMenus.Add(mientity);

            mientity = new MenuItemEntity()
            {
                Text = "下单板",
                ClickCommand = PlaceOrderWizardVM.MenuItemClickCmd,
                CmdParams = "下单板",
            };
            // The order board entry holds a PlaceOrder control as its only sub item.
            mientity.SubMenuItems.Add(new MenuItemEntity() { Content = new PlaceOrder() });
            PlaceOrderWizardVM.QuoteMenus.Add(mientity);
            PlaceOrderWizardVM.QuoteMenus.Add(new MenuItemEntity());


            mientity = new MenuItemEntity()
            {
                Text = "显示持仓",
                ClickCommand =QueryPositionCmd,
            };
            PlaceOrderWizardVM.QuoteMenus.Add(mientity);

            mientity = new MenuItemEntity()
            {
                Text = "显示K线",
                ClickCommand = KlineWindowCmd,
            };
            PlaceOrderWizardVM.QuoteMenus.Add(mientity);

            mientity = new MenuItemEntity()
            {
                Text = "显示分时图",
                ClickCommand = TimeSharingWindowCmd,
            };
            PlaceOrderWizardVM.QuoteMenus.Add(mientity);
            mientity = new MenuItemEntity()
            {
                Text = "头寸计算",
                ClickCommand =CalculatorWindowCmd,
            };
            PlaceOrderWizardVM.QuoteMenus.Add(mientity);
            PlaceOrderWizardVM.QuoteMenus.Add(new MenuItemEntity());

        }
        

        /// <summary>
        /// Conditional("DEBUG") removes every call to this method from builds without the DEBUG
        /// symbol, so the save and load entries appear only in debug builds.
        /// </summary>
        [Conditional("DEBUG")]
        private void InitLoadMenusForTest()
        {           
            MenuItemEntity mientity = null;
            mientity = new MenuItemEntity()
            {
                Text = "保存行情数据",
                ClickCommand = SaveQuoteDataCmd,
            };
            PlaceOrderWizardVM.QuoteMenus.Add(mientity);

            mientity = new MenuItemEntity()
            {
                Text = "加载行情数据",
                ClickCommand = LoadQuoteDataCmd,
            };
            PlaceOrderWizardVM.QuoteMenus.Add(mientity);

        }
        /// <summary>
        /// Handler for the custom quote message. The default argument is an empty CodeID, which
        /// leaves the selection on the last row. It refreshes CustomCpeList from the global groups
        /// before reloading and passes refreshDefaultSort, so the view reapplies its saved order
        /// after the rows are replaced.
        /// </summary>
        private void ReloadLoadData(CodeID codeId = new CodeID())
        {
            this.msgCodeId = codeId;
            InitCustomQuoteList(customQuoteID);
            InitLoadData(exch, SelectedCategory, true);
        }
        private bool IsUpdate(TickDeepLevelEntity tde, ref int index)
        {
            // Decides whether an incoming tick belongs to this grid and where its row is. It
            // returns true when the tick passes the exchange or custom group filter and either no
            // category is selected (empty CategoryID is the All entry) or the tick's code type
            // equals the selected one; index then gets the position of the matching row, and
            // callers append the tick when the index is negative. Example: with a category
            // selected and a tick of another code type, neither branch runs, the result stays
            // false and the tick is ignored.
            bool result = false;
            // The code type is derived from the code so the tick can be compared with the selected
            // category.
            string categoryID = ContractPropertyEntity.GetCodeType(tde.Tick.codeId.code);
            if (exch == ExchangePlace.CUSTOM)
            {
                bool isMatch = false;
                if (CustomCpeList != null)
                {
                    // In custom mode membership in the group decides, not the tick's exchange.
                    isMatch = CustomCpeList.Where(item => item.ContractProperty.codeId.code == tde.Tick.codeId.code).Count() > 0;
                }
                if (isMatch)
                {
                    TickDeepLevelEntity tdeSelected = null;
                    if (SelectedCategory != null && !string.IsNullOrEmpty(SelectedCategory.CategoryID) && categoryID == SelectedCategory.CategoryID)
                    {
                        // The row must match on code and code type.
                        tdeSelected = TickDeepLevelList.FirstOrDefault(it => it.Tick.codeId.code == tde.Tick.codeId.code && it.CodeType == categoryID);
                        index = TickDeepLevelList.IndexOf(tdeSelected);
                        result = true;
                    }
                    else if (SelectedCategory == null || string.IsNullOrEmpty(SelectedCategory.CategoryID))
                    {
                        tdeSelected = TickDeepLevelList.FirstOrDefault(it => it.Tick.codeId.code == tde.Tick.codeId.code);
                        index = TickDeepLevelList.IndexOf(tdeSelected);
                        result = true;
                    }
                }
            }
            else if (exch == tde.Tick.codeId.exch)
            {
                TickDeepLevelEntity tdeSelected = null;
                if (SelectedCategory != null && !string.IsNullOrEmpty(SelectedCategory.CategoryID) && categoryID == SelectedCategory.CategoryID)
                {
                    // Rows are matched on exchange as well, so a row from another exchange with
                    // the same code is not taken.
                    tdeSelected = TickDeepLevelList.FirstOrDefault(it =>
                    {
                        if (it.Tick.codeId.code == tde.Tick.codeId.code
                           && exch == it.Tick.codeId.exch)
                        {
                            return it.CodeType == categoryID;
                        }
                        return false;
                    });
                    index = TickDeepLevelList.IndexOf(tdeSelected);
                    result = true;
                }
                else if (SelectedCategory == null || string.IsNullOrEmpty(SelectedCategory.CategoryID))
                {
                    tdeSelected = TickDeepLevelList.FirstOrDefault(it =>
                    {
                        if (it.Tick.codeId.code == tde.Tick.codeId.code)
                        {
                            return exch == it.Tick.codeId.exch;
                        }
                        return false;
                    });
                    index = TickDeepLevelList.IndexOf(tdeSelected);
                    result = true;
                }
            }
            return result;
        }
        private void MarketDataDeepLevelData_DataDeepLevelDataChanged(object sender, DataDeepLevelDataArgs e)
        {
            // Without a current WPF application there is no dispatcher to post to, so the batch is
            // dropped.
            if (Application.Current == null)
            {
                return;
            }
            // The whole batch is applied on the UI dispatcher because TickDeepLevelList is bound
            // to the grid.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                int index = -1;                
                if (TickDeepLevelList == null)
                {
                    return;
                }
                #region Method_1 Loop更新为BeginUpdate效率更好
                // All changes of the batch sit between BeginUpdate and EndUpdate of the
                // LockableCollection, and nothing returns between the two calls, so they stay
                // paired.
                TickDeepLevelList.BeginUpdate();
                foreach (var item in e.TickEntitys)
                {
                    // Reset per tick, since IsUpdate leaves index untouched when it returns false.
                    index = -1;
                    
                    if (IsUpdate(item, ref index))
                    {
                        if (index >= 0)
                        {
                            // An existing row is updated in place, so the row object, and with it
                            // the grid selection and position, stays the same; only contract
                            // property and tick are copied.
                            TickDeepLevelList[index].ContractProperty = item.ContractProperty;
                            TickDeepLevelList[index].Tick = item.Tick;
                        }
                        else
                        {
                            // A tick that passes the filter but has no row yet is appended at the
                            // end.
                            TickDeepLevelList.Add(item);
                        }
                    }
                }
                TickDeepLevelList.EndUpdate();
                #endregion
            }));
        }
        private void MarketDataDeepLevelData_ContractPropertyChanged(object sender, DataDeepLevelDataArgs e)
        {
            // Rows are refreshed first and categories second; both post their work to the
            // dispatcher, where it runs in this order.
            UpdateTicksByCp(e);
            UpdateCategoryByCp(e);
        }
        private void UpdateTicksByCp(DataDeepLevelDataArgs e)
        {
            // Same matching as the tick handler, but only the contract property is copied.
            // Afterwards the whole grid is reloaded from the data center with refreshDefaultSort
            // true and isSendCode false, so the saved order is reapplied without broadcasting the
            // selected code to linked windows.
            if (Application.Current == null)
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                int index = -1;
                if (TickDeepLevelList == null)
                {
                    return;
                }
                #region Method_1 Loop更新为BeginUpdate效率更好
                TickDeepLevelList.BeginUpdate();
                foreach (var item in e.TickEntitys)
                {
                    index = -1;                    
                    if (IsUpdate(item, ref index))
                    {
                        if (index >= 0)
                        {                           
                            TickDeepLevelList[index].ContractProperty = item.ContractProperty;
                        }
                        else
                        {
                            TickDeepLevelList.Add(item);
                        }
                    }
                }
                TickDeepLevelList.EndUpdate();
                #endregion
                LoadTickDeelpLevelList(exch, SelectedCategory, true, false);
            }));
        }
        private void UpdateCategoryByCp(DataDeepLevelDataArgs e)
        {
            // An empty or missing batch adds no categories.
            if (e.TickEntitys == null || e.TickEntitys.Count <= 0)
            {
                return;
            }
            foreach (var tick in e.TickEntitys)
            {               
                // Outside custom mode, ticks from other exchanges are skipped; with CUSTOM or no
                // exchange every tick may add a category.
                if (exch.HasValue && exch != ExchangePlace.CUSTOM)
                {
                    if (tick.ContractProperty.ContractProperty.codeId.exch != exch)
                        continue;
                }
                string codeType = ContractPropertyEntity.GetCodeType(tick.ContractProperty.ContractProperty.codeId.code);
                // The check and the add run on the dispatcher in posting order, so each action
                // sees categories added by earlier ones and two ticks of the same new code type in
                // one batch add it only once.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Reading CategoryList builds it first if it was never loaded.
                    var temps = CategoryList.Where(item => item.CategoryID == codeType);
                    if (temps != null && temps.Count() <= 0)
                    {
                        CategoryEntity categoryEntity = new CategoryEntity()
                        {
                            CategoryID = codeType,
                            Category = tick.ContractProperty.ContractProperty.category,
                            Exch = tick.ContractProperty.ContractProperty.codeId.exch,
                        };
                        CategoryList.Add(categoryEntity);
                    }
                }));
            }
        }
        /// <summary>
        /// 将自选行情信息加载至内存
        /// </summary>
        /// <param name="id"></param>
        private void InitCustomQuoteList(string id)
        {
            // With no global groups the custom list becomes empty and every custom lookup finds
            // nothing.
            if (SysGlobals.CustomQuoteList == null)
            {
                CustomCpeList = new List<ContractPropertyEntity>();
                return;
            }
            // Takes the first group with this ID and shares its CodeList by reference, so later
            // edits to that group's list, such as the rebuild in MenuItemDeletekExecute, show up
            // here. If no group has the ID, CustomCpeList keeps its previous content.
            var customItem = SysGlobals.CustomQuoteList.Where(item => item.ID == id).ToList();
            if (customItem != null && customItem.Count > 0)
            {
                CustomCpeList = customItem[0].CodeList;
            }
        }

        private void InitLoadData(ExchangePlace? exch, CategoryEntity category, bool refreshDefaultSort = false)
        {
            // Rows are loaded before categories; isSendCode true broadcasts the selected code to
            // linked windows once the rows land.
            LoadTickDeelpLevelList(exch, category, refreshDefaultSort, true);
            LoadCategoryList(exch);
        }
        /// <summary>
        /// 加载行情数据
        /// </summary>
        /// <param name="exch"></param>
        /// <param name="category"></param>
        /// <param name="refreshDefaultSort">刷新默认排序</param>
        /// <param name="isSendCode"></param>
        private void LoadTickDeelpLevelList(ExchangePlace? exch, CategoryEntity category, bool refreshDefaultSort, bool isSendCode = true)
        {
            // Rows are gathered from the data center under its lock, then handed to the
            // dispatcher, which replaces the grid content, renumbers it, picks a selection, and
            // can broadcast it and reapply the saved sort.
            List<TickDeepLevelEntity> tdes = new List<TickDeepLevelEntity>();
            //Key: Code Value: TickDeepLevelEntity
            Dictionary<string, TickDeepLevelEntity> codeDics = DataManager.Instance.DataCenter.MarketDataDeepLevelData.CodeDics;
            //Key: ExchangePlace Value: Dictionary<CategoryID, Dictionary<Code,TickDeepLevelEntity>
            Dictionary<ExchangePlace, Dictionary<string, Dictionary<string, TickDeepLevelEntity>>> tickDics
                = DataManager.Instance.DataCenter.MarketDataDeepLevelData.TickDics;

            // The data center adds contracts and quotes under this lock, so the dictionaries are
            // read under it too.
            lock (codeDics)
            {
                // Custom mode follows the group's own order and passes each known entry through
                // TBMemberwiseClone before adding it; codes the data center does not hold yet are
                // skipped.
                if (exch == ExchangePlace.CUSTOM)
                {
                    if (category != null && !string.IsNullOrEmpty(category.CategoryID))
                    {
                        foreach (var cme in CustomCpeList)
                        {
                            if (codeDics.ContainsKey(cme.ContractProperty.codeId.code))
                            {
                                // The filter compares against SelectedCategory's ID, not the
                                // category argument.
                                if (codeDics[cme.ContractProperty.codeId.code].CodeType == SelectedCategory.CategoryID)
                                {
                                    tdes.Add(codeDics[cme.ContractProperty.codeId.code].TBMemberwiseClone() as TickDeepLevelEntity);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var cme in CustomCpeList)
                        {
                            if (codeDics.ContainsKey(cme.ContractProperty.codeId.code))
                            {
                                tdes.Add(codeDics[cme.ContractProperty.codeId.code].TBMemberwiseClone() as TickDeepLevelEntity);
                            }
                        }
                    }
                }           
                else if (tickDics.ContainsKey(exch.Value))
                {
                    Dictionary<string, Dictionary<string, TickDeepLevelEntity>> catTdes = tickDics[exch.Value];
                    // A category the exchange has no entries for yields an empty list; an empty
                    // CategoryID (the All entry) collects every category of the exchange.
                    if (category != null && !string.IsNullOrEmpty(category.CategoryID) && catTdes.ContainsKey(category.CategoryID))
                    {
                        tdes = catTdes[category.CategoryID].Values.ToList();
                    }
                    else if ((category == null || string.IsNullOrEmpty(category.CategoryID)))
                    {
                        foreach (var key in catTdes.Keys)
                        {
                            tdes.AddRange(catTdes[key].Values);
                        }
                    }
                    // Exchange rows are ordered by contract code; custom rows keep group order.
                    tdes = tdes.OrderBy(it => it.Tick.codeId.code).ToList();
                }
            }
            // The grid is changed on the UI dispatcher, after the lock above has been released.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => 
            {
                TickDeepLevelList.Assign(tdes);
                // Numbers Index and SortIndex from 1; three rows get 1, 2 and 3.
                UpdateSortIndex(TickDeepLevelList);
                // An empty result leaves QuoteSelectedTick and MulItems as they were.
                if (TickDeepLevelList.Count <= 0)
                {
                    return;
                }                
                // A code from the last custom quote message selects that row, and if the row is
                // gone the previous selection stays; without such a code the last row is selected.
                if (!String.IsNullOrEmpty(msgCodeId.code))
                {
                    var result = TickDeepLevelList.Where(it => it.Tick.codeId.Equals(msgCodeId));
                    if (result != null && result.Count() > 0)
                        QuoteSelectedTick = result.FirstOrDefault();
                }
                else
                {
                    QuoteSelectedTick = TickDeepLevelList[TickDeepLevelList.Count - 1];
                }
                if (isSendCode)
                    SendCodeId(QuoteSelectedTick);
                // Multi-selection is reset to the single selected row so the menu commands act on
                // it.
                MulItems = new List<TickDeepLevelEntity>() { QuoteSelectedTick };
                // After a reload that should keep the user's order, the view is asked to reapply
                // the saved default sort.
                if (refreshDefaultSort)
                    view.ShowWindows(ViewName.RestoreSort);
            }));
        }
        /// <summary>
        /// 加载合约属性类别
        /// </summary>
        /// <param name="exch"></param>
        private void LoadCategoryList(ExchangePlace? exch)
        {
            // Builds the category list as an All entry with empty CategoryID, which every filter
            // treats as no filter, followed by the exchange's categories from
            // ContractPropertyData.
            List<CategoryEntity> list = null;
            var lc = ContractPropertyData.GetCategoryList(exch);
            if (list == null)
                list = new List<CategoryEntity>();
            list.Add(new CategoryEntity()
            {
                CategoryID = string.Empty,
                Category = Properties.Resources.All,
            });
            list.AddRange(lc);
            // Assigned through the property so the binding is notified; the collection is
            // replaced, not edited.
            CategoryList = new ObservableCollection<CategoryEntity>(list);
        }
        private void SendCodeId(TickDeepLevelEntity tick)
        {
            // A null tick sends nothing. Otherwise the contract code goes out as a ganged message
            // to the windows sharing this view's GroupIds, so linked windows follow the selection.
            if (tick == null)
            {
                return;
            }
            GangedMsg msg = GetGangedMsg();
            msg.GroupIds = GroupIds;
            msg.ContractCodeId = tick.Tick.codeId;
            msg.GangedType = GangedType.CodeID;
            SendGangedMsg(msg);
        }
        protected override void ZoomWindow()
        {
            base.ZoomWindow();
            // After the base zoom the view is zoomed and its open child windows are hidden.
            view.ZoomWindow(true);
            view.HideWindows(ViewName.None);
        }
        /// <summary>
        /// 更新序号排序
        /// </summary>
        public void UpdateSortIndex(IEnumerable<TickDeepLevelEntity> list, bool isUpdateSortIndex = true)
        {
            // Index always gets positions 1..n in the order given; SortIndex follows only when
            // isUpdateSortIndex is true. Deleting rows passes false, so with SortIndex 1, 2, 3 and
            // row 2 removed, Index becomes 1, 2 while SortIndex stays 1, 3.
            int item = 1;
            foreach (var it in list)
            {
                it.Index = item;
                if (isUpdateSortIndex)
                {
                    it.SortIndex = item;
                }
                item++;            
            }
        }   
        /// <summary>
        /// 更新设置选中为藍色
        /// </summary>
        /// <param name="keyboardMessage"></param>
        private void ReceiveKeyboardMessage(KeyboardMessage keyboardMessage)
        {
            // Every registered quotes view receives each keyboard message; only the view named as
            // Sender acts on it.
            if (!object.ReferenceEquals(this, keyboardMessage.Sender))
            {
                return;
            }
            // Tags the row for the typed code and scrolls to it; false means the code has no row
            // in this grid.
            bool isTagRow = TagRow(keyboardMessage.CodeID);
            // In a custom group a code that has no row is handed to the view to add it, placed by
            // the first selected row's code; with no selection an empty CodeID is passed.
            if (exch == ExchangePlace.CUSTOM && !isTagRow)
            {
                CodeID tagCodeId = new CodeID();
                if (MulItems != null && MulItems.Count > 0)
                {
                    tagCodeId = (MulItems[0] as TickDeepLevelEntity).ContractProperty.ContractProperty.codeId;
                }
                view.AddToCustomQuote(new List<CodeID>(){keyboardMessage.CodeID}, tagCodeId);
            }
        }
        
        private bool TagRow(CodeID codeId)
        {
            bool needAddCustom = false;
            // Clears the tag on every row: the lambda assigns false and returns it, so Any never
            // finds a match and visits the whole list.
            TickDeepLevelList.Any(it => it.ContractProperty.IsTag = false);
            var tdes = TickDeepLevelList.Where(it => it.Tick.codeId.Equals(codeId));
            // No row with the code returns false without scrolling.
            if (tdes == null || tdes.Count() <= 0)
            {
                return needAddCustom;
            }
            TickDeepLevelEntity tde = tdes.FirstOrDefault();
            if (tde != null)
            {
                tde.ContractProperty.IsTag = true;
                needAddCustom = true;
            }
            view.ScrollGridToDataRow(tde);
            return needAddCustom;
        }

        protected override void DataGridExportCSVFileCmdExecute(object dataGridObj)
        {
            base.DataGridExportCSVFileCmdExecute(dataGridObj);
            // After the base export the view's child windows are hidden.
            view.HideWindows(ViewName.None);
        }

        private void ShowCustomQuotesExecute()
        {
            view.ShowWindows(ViewName.CustomQuotes);
        }
        private void QueryPositionCmdExecute(object parameters)
        {
            // Stops only when both the selected row and the multi-selection are null; with a
            // selected row but no multi-selection the window opens with an empty code list.
            if (QuoteSelectedTick == null && MulItems == null)
                return;
            List<CodeID> ccs = new List<CodeID>();
            if (MulItems != null)
            {
                foreach (Object item in MulItems)
                {
                    TickDeepLevelEntity tde = item as TickDeepLevelEntity;
                    if (tde != null)
                        ccs.Add(tde.ContractProperty.ContractProperty.codeId);
                }
            }
            view.ShowWindows(ViewName.PositionList, null, ccs);
        }
        private void CalculatorWindowCmdExecute(object parameters)
        {
            // Same rule as the position query: codes come from MulItems only, and only both being
            // null stops the command.
            if (QuoteSelectedTick == null && MulItems == null)
                return;
            List<CodeID> ccs = new List<CodeID>();
            if (MulItems != null)
            foreach (Object item in MulItems)
            {
                TickDeepLevelEntity tde = item as TickDeepLevelEntity;
                if (tde != null)
                    ccs.Add(tde.ContractProperty.ContractProperty.codeId);
            }
            view.ShowWindows(ViewName.PositionCalculator, null, ccs);
        }
        private void KlineWindowExecute(object parameters)
        {
            // Codes for the K line window come from every selected row that is a
            // TickDeepLevelEntity.
            if (QuoteSelectedTick == null && MulItems == null)
                return;
            List<CodeID> ccs = new List<CodeID>();
            if (MulItems != null)
            {
                foreach (Object item in MulItems)
                {
                    TickDeepLevelEntity tde = item as TickDeepLevelEntity;
                    if (tde != null)
                        ccs.Add(tde.ContractProperty.ContractProperty.codeId);
                }         
            }
            view.ShowWindows(ViewName.KLineChart, null, ccs);

        }
        private void TimeSharingWindowExecute(object parameters)
        {
            // Codes for the time sharing chart are collected the same way as for the K line
            // window.
            if (QuoteSelectedTick == null && MulItems == null)
                return;
            List<CodeID> ccs = new List<CodeID>();
            if (MulItems != null)
            {
                foreach (Object item in MulItems)
                {
                    TickDeepLevelEntity tde = item as TickDeepLevelEntity;
                    if (tde != null)
                        ccs.Add(tde.ContractProperty.ContractProperty.codeId);
                }             
            }
            view.ShowWindows(ViewName.TimeSharingChart, null, ccs);
        }

  

        private void MenuAddCQClickCmdExecute(object parameters)
        {
            // Needs a selected row and at least one custom group.
            if (QuoteSelectedTick == null || SysGlobals.CustomQuoteList == null || SysGlobals.CustomQuoteList.Count <= 0)           
                return;
            // parameters is a group ID from a sub entry built in LoadCustomQuoteMIE; an empty or
            // missing ID falls back to the first group.
            string id = parameters as string;
            if (string.IsNullOrEmpty(id))
            {
                id = SysGlobals.CustomQuoteList.FirstOrDefault().ID;
            }
            if (MulItems == null)
                return;

            List<CodeID> codeIds = new List<CodeID>();
            foreach (Object item in MulItems)
            {
                TickDeepLevelEntity tickde = item as TickDeepLevelEntity;
                if (tickde != null)
                {
                    // Rows without a contract property are reported one by one and skipped; the
                    // rest are added to the group together in one call.
                    if (tickde.ContractProperty == null)
                    {
                        SELREREX.Utility.Common.ClientMessage.ShowMessage(string.Format("添加的合约属性:{0}不存在!", tickde.Tick.codeId.code));
                    }
                    else
                    {
                        codeIds.Add(tickde.ContractProperty.ContractProperty.codeId);
                    }
                }
            }
            CommonHelper.AddToCustomQuoteGroup(id, codeIds);
        }
        private void MenuItemDeletekExecute(object parameters)
        {
            // Needs a custom group, at least one selected row and loaded groups.
            if (string.IsNullOrEmpty(customQuoteID) || MulItems == null || MulItems.Count <= 0 || SysGlobals.CustomQuoteList == null)
                return;

            // Selected rows are sorted by grid Index so the confirmation lists codes in grid
            // order.
            List<TickDeepLevelEntity> lists = GetMulSelectSortItems(MulItems);
            List<CodeID> codeIds = new List<CodeID>();
            foreach (var item in lists)
            {
                TickDeepLevelEntity tde = item as TickDeepLevelEntity;
                if (tde != null && tde.ContractProperty != null)
                {
                    codeIds.Add(tde.ContractProperty.ContractProperty.codeId);
                }
            }
            bool? isConfirm = view.ShowWindows(ViewName.ConfirmDialog, "是否删除合约", codeIds);
            // Only an explicit false cancels; a null dialog result goes on with the delete.
            if (isConfirm == false)
            {
                return;
            }
            try
            {
                IEnumerable<TickDeepLevelEntity> result = null;
                for (int i = 0; i < lists.Count; i++)
                {
                    TickDeepLevelEntity tickDeepLevel = lists[i];
                    if (tickDeepLevel != null)
                    {
                        // Rows are removed by code, the first match for each selected row.
                        result = TickDeepLevelList.Where(item => item.Tick.codeId.code == tickDeepLevel.Tick.codeId.code);
                        if (result != null && result.Count() > 0)
                        {
                            TickDeepLevelList.Remove(result.FirstOrDefault());
                        }
                    }                
                }
                // Index is renumbered for display, SortIndex is kept.
                UpdateSortIndex(TickDeepLevelList, false);
                var item1 = SysGlobals.CustomQuoteList.Where(item => item.ID == customQuoteID).FirstOrDefault();
                if (item1 == null || item1.CodeList == null)
                    return;
                // The group's stored codes are rebuilt from the remaining rows in their current
                // grid order, then the whole group list is written to the custom quote file as
                // Unicode XML.
                item1.CodeList.Clear();
                foreach (var item in TickDeepLevelList)
                {
                    item1.CodeList.Add(item.ContractProperty);
                }
                //保存至文件
                Utility.Common.Serializer.XmlSerializerToFile<List<CustomQuoteItem>>(SysGlobals.CustomQuoteList, SystemConfig.CustomQuoteFile, Encoding.Unicode);            
                // An empty CodeID tells every custom group view to reload its list, each ending
                // with its last row selected.
                Messenger.Default.Send<CodeID>(new CodeID(), MessageIDs.CustomQuote);
            }
            catch (Exception ex)
            {
                SELREREX.Utility.Common.ClientMessage.ShowMessage(string.Format("删除自选合约失败:{0}", ex.Message));
            }            
        }
        private void MenuItemTopExecute(object obj)
        {
            view.ShowWindows(ViewName.TopItem);
        }
        private List<TickDeepLevelEntity> GetMulSelectSortItems(IList list)
        {
            // Cast throws InvalidCastException if any selected item is not a TickDeepLevelEntity.
            // Rows are sorted ascending by Index; Index 5 and 2 come back as 2, 5.
            List<TickDeepLevelEntity> tdes = list.Cast<TickDeepLevelEntity>().ToList();
            tdes.Sort((f, s) =>
            {
                return f.Index - s.Index;
            });
            return tdes;
        }
        public void SelecTickCmdExecute(TickDeepLevelEntity tick)
        {
            SendCodeId(tick);
        }
        private void MulSelectedExecute(object obj)
        {
            // The view passes its selected items; the same IList instance is kept, not copied.
            MulItems = (IList)obj;
        }
       
        private void ColumnShowExecute(object parameters)
        {
            view.ShowWindows(ViewName.None, null, parameters);
        }
        protected virtual void ExportCSVFileCmdExecute(object dataGridObj)
        {
            // Anything but a DataGrid is ignored. The file name defaults to the grid's Name and,
            // for the exchanges listed below, becomes the exchange name plus the current date as
            // yyyyMMdd; other exchanges and CUSTOM use fixed prefixes only where listed.
            DataGrid dg = dataGridObj as DataGrid;
            if (dg == null)
            {
                return;
            }
            // The CSV text is built before the dialog opens, so it reflects the grid at the moment
            // of the click.
            string c2CVSText = ClientUtils.DataGrid2CSV(dg);
            string fileName = string.Format("{0}", dg.Name);
            string nowDate = DateTime.Now.ToString("yyyyMMdd");
            if (exch == ExchangePlace.CUSTOM)
            {
                fileName = "自选行情_" + nowDate;
            }
            else if (exch == ExchangePlace.SSE)
            {
                fileName = "上交所_" + nowDate;
            }
            else if (exch == ExchangePlace.SZSE)
            {
                fileName = "深交所_" + nowDate;
            }
            else if (exch == ExchangePlace.SHFE)
            {
                fileName = "上期所_" + nowDate;
            }
            else if (exch == ExchangePlace.DLCE)
            {
                fileName = "大商所_" + nowDate;
            }
            else if (exch == ExchangePlace.CZCE)
            {
                fileName = "郑商所_" + nowDate;
            }
            else if (exch == ExchangePlace.CFFEX)
            {
                fileName = "中金所_" + nowDate;
            }
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog
            {
                FileName = fileName,
                Filter = "CSV文件|*.csv",
                RestoreDirectory = true,
            };
          
            bool? dialogResult = saveFileDialog.ShowDialog();
            // A cancelled or closed dialog gives false or null, and nothing is written.
            if ((dialogResult == null) || ((bool)!dialogResult))
            {
                return;
            }
            string saveFilePath = saveFileDialog.FileName;
            StreamWriter sw = null;
            try
            {
                // false overwrites an existing file; Encoding.UTF8 makes the writer start the file
                // with a byte order mark.
                sw = new StreamWriter(saveFilePath, false, Encoding.UTF8);
                sw.Write(c2CVSText);
            }
            catch (Exception e)
            {
                SELREREX.Utility.Common.ClientMessage.ShowMessage("导出文件失败, 请检查是否有其他程序正在使用该文件！");
                new ClientException(e);
            }
            finally
            {
                // The writer is closed in finally so the file is released even after a write
                // error.
                if (sw != null)
                    sw.Close();
            }
        }
        private void SaveDefSortClickCmdExecute(object obj)
        {
            // The view collects and stores the current grid order as the default.
            view.ShowWindows(ViewName.SaveSort);
        }
        private void RestoreDefSortClickCmdExecute(object obj)
        {
            view.ShowWindows(ViewName.RestoreSort);
        }
        private void LoadQuoteDataCmdExecute()
        {
            // Debug-only entry point; see LoadOrSaveQuoteData.
            LoadOrSaveQuoteData(false);
        }
        private void SaveQuoteDataCmdExecute()
        {
            LoadOrSaveQuoteData(true);
        }
        private void LoadOrSaveQuoteData(bool isSave)
        {
            // Asks for a CSV path, then saves or loads the data center's quote data on a thread
            // pool task so the UI thread is not blocked; the command returns before the file work
            // is done.
            Microsoft.Win32.FileDialog fileDialog =null;         
            if (isSave)
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                // Suggested save name is MarketDatas followed by the date as yyyy-MM-dd and .csv.
                saveFileDialog.FileName = string.Format("MarketDatas{0}.csv", DateTime.Now.ToString("yyyy-MM-dd"));
                saveFileDialog.Filter = "CSV文件|*.csv";
                saveFileDialog.RestoreDirectory = true;
                fileDialog = saveFileDialog;            
            }
            else
            {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = "CSV文件|*.csv|所有(*.*)|*.*";
                openFileDialog.RestoreDirectory = true;
                fileDialog = openFileDialog;
            }        
            bool? dialogResult = fileDialog.ShowDialog();
            // Only a confirmed dialog with a non-empty path goes on.
            if (dialogResult.HasValue && dialogResult.GetValueOrDefault() && !string.IsNullOrEmpty(fileDialog.FileName))
            {
                // The path is copied to a local before the task starts, so the task does not read
                // the dialog.
                string csvPath = fileDialog.FileName;
                try
                {
                    Task.Run(()=> 
                    {
                        if (isSave)
                        {
                            DataManager.Instance.MarketDataCenter.SaveQuoteFile(csvPath);
                        }
                        else
                        {
                            DataManager.Instance.MarketDataCenter.LoadQuoteFile(csvPath);
                        }
                    });
                }
                catch (Exception ex)
                {
                    SELREREX.Utility.Common.ClientMessage.ShowMessage(string.Format("{0}行情数据出错:{1}", isSave ? "保存" : "加载", ex.ToString()));
                }
            }
        }


        #endregion Methods
    }
}
