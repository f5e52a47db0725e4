/*
 * Main trading window: it hides itself behind a modal login dialog, then builds a two-level
 * AvalonDock layout in which the outer WSDockingManager holds page tabs and each page holds its
 * own inner docking manager for module panes. Pages come back from saved page attributes, and
 * module panes are built by reflection from ModuleItem records, which arrive from those saved
 * pages or from MvvmLight messenger messages. Each inner manager is tracked by its hash code, so
 * its saved tab layout is restored only on its first Loaded event. Closing asks for confirmation,
 * saves the page list and the outer and per-page layouts, then releases data subscriptions and
 * ends the process.
 */
using AvalonDock;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Properties;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.TradePeak.Views.Account;
using SELREREX.TradePeak.Views.Common;
using SELREREX.TradePeak.Views.Futures;
using SELREREX.TradePeak.Views.Settings;
using SELREREX.Utility.Common;
using SELREREX.Utility.Log;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using Button = System.Windows.Controls.Button;
using UserControl = System.Windows.Controls.UserControl;
using System.Windows.Interop;
using System.Threading.Tasks;
using System.IO;
using System.ComponentModel;
using System.Windows.Threading;
using SELREREX.Utility;
using Microsoft.VisualBasic.Devices;
using SELREREX.Utility.Controls;
using System.Drawing;

namespace SELREREX.TradePeak.Views
{
    using Common;

    /// <summary>
    /// Interaction logic for TradePeak.xaml
    /// </summary>
    public partial class TradePeak : BaseWindow, ITradePeakView
    {
        /// <summary>
        /// Login dialog created when the window loads; a true dialog result is the only path to
        /// showing the main window.
        /// </summary>
        public Login loginWindow;
        /// <summary>
        /// Set to true only after the login dialog returns true.
        /// </summary>
        public bool IsLoggedIn = false;


        /// <summary>
        /// Yields null if DataContext is ever replaced by something other than a
        /// TradePeakViewModel.
        /// </summary>
        public TradePeakViewModel ViewModel { get { return this.DataContext as TradePeakViewModel; } }

        /// <summary>
        /// Menu placed in the window's menu area; SetupActiveContent points its toolbar at the
        /// active module page.
        /// </summary>
        private MainWindowMenu mainWindowMenu = new MainWindowMenu();

        /// <summary>
        /// True only while InitDockPage runs at startup, so AddModulePane docks restored modules
        /// even when the LockDockUI setting would otherwise open them as separate windows.
        /// </summary>
        private bool isInitialize = false;

        /// <summary>
        /// Keyed by the GetHashCode of each page's inner docking manager; the value stays true
        /// until that manager's first Loaded event has restored its saved tab layout. Entries are
        /// added in InitPageDockingManagerEvent and removed when the page tab closes.
        /// </summary>
        private Dictionary<int, bool> pageDockingIsFirstLoad = new Dictionary<int, bool>();

        public TradePeak()
        {
            InitializeComponent();
            // DataContext must be set before Initialize, because Initialize subscribes to
            // ClosingRequest through the ViewModel property, which is null until then.
            this.DataContext = new TradePeakViewModel(this);

            Initialize();
        }

        private void Initialize()
        {
            this.SetMenuContent(this.mainWindowMenu);
            this.ViewModel.ClosingRequest += (sender, e) => this.Close();

            Loaded += TradePeak_Loaded;
            SizeChanged += TradePeak_SizeChanged;

            WSDockingManager.Loaded += WSDockingManager_Loaded;

            WSDockingManager.ActiveContentChanged += WSDockingManager_ActiveContentChanged;

            // The method group resolves to the one-argument AddModulePane overload, so modules
            // requested by message open as floating windows unless the item asks to be a document.
            Messenger.Default.Register<ModuleItem>(this, MessageIDs.AddModulePane, this.AddModulePane);
            // Status messages drive the busy indicator through ShowStatusMessage.
            ClientMessage.RegisterStatusInfo<IndicatorInfo>(this, ShowStatusMessage);

        }

        #region Event

        private void TradePeak_Loaded(object sender, RoutedEventArgs e)
        {
            // Hidden first so that only the login dialog is visible; ShowDialog blocks until it
            // closes.
            this.Visibility = Visibility.Hidden;
            loginWindow = new Login();
            bool? showDialog = loginWindow.ShowDialog();
            // Both null (dialog closed without a result) and false lead to ExitApplication below.
            if (showDialog ?? false)
            {
                IsLoggedIn = true;
                this.Visibility = Visibility.Visible;

                // The flag brackets the startup restore so that AddModulePane ignores the
                // LockDockUI setting for saved modules.
                this.isInitialize = true;
                this.InitDockPage(WSDockingManager);
                this.isInitialize = false;

                return;
            }
            ExitApplication();
        }



        private void TradePeak_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only an active page whose inner content is a UserControlCustomPage is told to
            // resize; other pages are left alone.
            if (WSDockingManager.ActiveContent != null)
            {
                ContentControl content = (WSDockingManager.ActiveContent as ContentControl).Content as ContentControl;
                if (content is UserControlCustomPage)
                {
                    (content as UserControlCustomPage).AdjustUserControlSize();
                }
            }
        }


        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            bool? logoutState = null;

            ConfirmDialog confirmQuit = new ConfirmDialog
            {
                Owner = this,
                Topmost = true,
                Message = "确定退出系统？"
            };
            // Confirmation is asked before anything is saved or torn down.
            logoutState = confirmQuit.ShowDialog();

            // Closing the dialog without a choice (null) counts the same as declining.
            if (logoutState == null || logoutState == false)
            {
                e.Cancel = true;
                return;
            }

            // Layout is saved before ExitApplication, because ExitApplication ends the process.
            this.SaveLayout();

            ExitApplication();

            foreach (Window window in Application.Current.Windows)
            {
                if (window != this)
                    window.Close();
            }

            base.OnClosing(e);

        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }


        private void ExitApplication()
        {
            // Cleanup steps run in order inside one try, so an exception skips the remaining
            // steps, is logged, and shutdown still happens in finally.
            try
            {
                DataManager.Instance.UnSubscriber();
                if (notifyIcon.notifyIcon != null)
                {
                    notifyIcon.notifyIcon.Visible = false;
                    notifyIcon.notifyIcon.Dispose();
                    notifyIcon = null;
                }

                CommonHelper.ClearDirtyContractProperty();
                DataManager.Instance.TradeService.MTPExit();
            }
            catch (Exception msg)
            {
                Logger.Error(msg.ToString());
            }
            finally
            {
                // Both calls run even after a failed cleanup; Environment.Exit ends the process at
                // once with the current exit code.
                Application.Current.Shutdown();
                Environment.Exit(Environment.ExitCode);
            }

        }

        #endregion




        #region 方法

        protected override IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Every message is passed to the base handler and its result returned unchanged.
            IntPtr res = base.WindowProc(hwnd, msg, wParam, lParam, ref handled);

            return res;
        }

        #endregion




        private void ShowStatusMessage(IndicatorInfo info)
        {
            // ShowMessage shows the busy indicator with a one-second TimeSpan and an overlay only
            // when IsShowOverlay is set; HideMessage hides it; any other status type is ignored.
            if (info.StatusType == IndicatorStatus.ShowMessage)
            {
                ShowBusy(info.StatusInfo, info.IsShowOverlay ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed, TimeSpan.FromSeconds(1));
            }
            else if (info.StatusType == IndicatorStatus.HideMessage)
            {
                HideBusy();
            }
        }
        #region 动态添加功能模块界面

        /// <summary>
        /// 动态添加布局中新页面的关闭按钮(_DocumentPane_NewDocument)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainDocPane_NewDocument(object sender, RoutedEventArgs e)
        {
            // Runs when a document pane's new-document action fires and adds a blank ModuleItems
            // page to the docking manager that owns that pane.
            DocumentPane mainDocPane = sender as DocumentPane;
            DockingManager pageDockingManager = mainDocPane.GetManager();

            if (mainDocPane == null || pageDockingManager == null)
                return;

            // Making the sender the manager's MainDocumentPane puts the new page in the pane that
            // raised the request.
            pageDockingManager.MainDocumentPane = mainDocPane;
            this.AddPage(pageDockingManager, new ModuleItems());
        }

        /// <summary>
        /// 初始化布局中的页面（文档）中的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WSDockingManager_Loaded(object sender, RoutedEventArgs e)
        {
            // Wires the inner managers of the pages that the outer manager already holds when it
            // loads.
            DockingManager dockManager = sender as DockingManager;
            foreach (DocumentContent doc in dockManager.Documents)
            {
                this.InitPageDockingManagerEvent(doc);
            }
        }

        #region 各页面环境（界面）

        private void WSDockingManager_ActiveContentChanged(object sender, EventArgs e)
        {
            // A page switch in the outer manager retargets the menu toolbar.
            this.SetupActiveContent(sender as DockingManager);
        }

        /// <summary>
        /// 布局中的页面事件（文档事件）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageDockingManager_Loaded(object sender, RoutedEventArgs e)
        {
            // Managers never registered by InitPageDockingManagerEvent are ignored.
            if (!pageDockingIsFirstLoad.ContainsKey(sender.GetHashCode()))
                return;

            bool isFirstloaded = pageDockingIsFirstLoad[sender.GetHashCode()];

            // Only the first Loaded restores the page's saved tab layout; later Loaded events,
            // including the ones SaveLayout raises, only find false here.
            if (isFirstloaded)
            {
                pageDockingIsFirstLoad[sender.GetHashCode()] = false;
                DocumentContent doc = DockingHelper.GetParentByControlType<DocumentContent>(sender as DockingManager);
                DockingHelper.RestoreTabDocumentContentLayout(doc);
            }
        }

        private void PageDockingManager_ActiveContentChanged(object sender, EventArgs e)
        {
            // Focus moving between modules inside a page also retargets the toolbar.
            this.SetupActiveContent(sender as DockingManager);
        }

        /// <summary>
        /// 每个页面签初始化时设置页面中的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DocumentContent_Loaded(object sender, RoutedEventArgs e)
        {
            // This handler also receives custom routed Loaded events: a source equal to
            // Constans.DocumentContentContentChanged re-wires the page's inner manager, and a
            // ModuleItem source reloads the saved modules of the page with that module's title. A
            // plain Loaded whose source is the content itself matches neither branch.
            if (e.OriginalSource.Equals(Constans.DocumentContentContentChanged))
            {
                this.InitPageDockingManagerEvent(sender as DocumentContent);
            }
            else if (e.OriginalSource is ModuleItem)
            {
                this.AddPageModuleItems((e.OriginalSource as ModuleItem).ModuleTitle);
            }
        }

        private void DocumentContent_Closed(object sender, EventArgs e)
        {
            ManagedContent doc = sender as ManagedContent;
            // Pages whose content is not a BaseUserControl skip cleanup, but their tracking entry
            // is still removed below.
            var page = (doc as ContentControl).Content as BaseUserControl;
            if (page != null)
            {
                var userControls = ControlHelper.FindVisualChildren<BaseUserControl>(page);
                foreach (var item in userControls)
                {
                    // Each BaseUserControl found in the page's visual tree gets Cleanup before the
                    // page goes away.
                    item.Cleanup();
                }
            }

            // The helper returns 0 when the page has no inner manager; removing a key that is
            // absent does nothing.
            this.pageDockingIsFirstLoad.Remove(this.GetPageDockingManagerHashCode(doc));

            // Closing the last page adds a blank ModuleItems page, so the outer manager is not
            // left empty.
            if (WSDockingManager.Documents.Count == 0)
            {
                this.AddPage(WSDockingManager, new ModuleItems());
            }
        }

        private void InitPageDockingManagerEvent(DocumentContent doc)
        {
            DockingManager dockingmanager = DockingHelper.FindCurrentPageDockingManager(doc);
            if (dockingmanager == null)
                return;

            var hashCode = dockingmanager.GetHashCode();
            // An existing entry is kept as it is, so wiring a page again does not make its layout
            // restore run a second time.
            if (this.pageDockingIsFirstLoad.ContainsKey(hashCode) == false)
            {
                this.pageDockingIsFirstLoad.Add(dockingmanager.GetHashCode(), true);
            }
            // Removing before adding leaves exactly one subscription however many times the same
            // manager is wired.
            dockingmanager.Loaded -= this.PageDockingManager_Loaded;
            dockingmanager.Loaded += this.PageDockingManager_Loaded;

            dockingmanager.ActiveContentChanged -= this.PageDockingManager_ActiveContentChanged;
            dockingmanager.ActiveContentChanged += this.PageDockingManager_ActiveContentChanged;

        }

        private int GetPageDockingManagerHashCode(ManagedContent doc)
        {
            // 0 stands for "no inner manager found" and is what the dictionary removal receives
            // then.
            int hashcode = 0;
            DockingManager dockingmanager = DockingHelper.FindCurrentPageDockingManager(doc);
            if (dockingmanager != null)
            {
                hashcode = dockingmanager.GetHashCode();
            }
            return hashcode;
        }

        private void SetupActiveContent(DockingManager dockingManager)
        {
            if (dockingManager != null && dockingManager.ActiveContent != null)
            {
                // The toolbar changes only when the active content holds a BaseUserControl;
                // otherwise it keeps the previous module's setup.
                if (((ContentControl)dockingManager.ActiveContent).Content != null && ((ContentControl)dockingManager.ActiveContent).Content is BaseUserControl)
                    this.mainWindowMenu.SetupToolbar(((ContentControl)dockingManager.ActiveContent).Content as BaseUserControl);
            }
        }

        #endregion

        private void InitDockPage(DockingManager dockingManager)
        {
            try
            {
                // With no saved pages, a StandardTradingPage is added and the loop below has
                // nothing to do.
                List<PageDockAttr> PageAttrs = DockingHelper.GetLastPageAttrs();
                if (PageAttrs.Count == 0)
                    this.AddPage(WSDockingManager, new StandardTradingPage());

                // Pages are added in saved PageIndex order, so tab order matches the last session.
                PageAttrs = PageAttrs.OrderBy(item => item.PageIndex).ToList();
                object pageContent = null;
                foreach (var pageAttr in PageAttrs)
                {
                    // Type.GetType needs a name it can resolve; a null type makes CreateInstance
                    // throw, which the catch logs, and the remaining pages are skipped.
                    pageContent = Activator.CreateInstance(Type.GetType(pageAttr.PageClassName));
                    DocumentContent doc = this.AddPage(pageAttr, pageContent);
                    List<ModuleItem> moduleItems = CommonHelper.GetNewModuleItems(doc, pageAttr.ModuleItems);
                    foreach (ModuleItem item in moduleItems)
                    {
                        // false docks each restored module inside its page instead of floating it.
                        this.AddModulePane(item, false);
                    }
                }
                // The first page is activated after all pages exist, so later AddModulePane calls
                // have an active page to target.
                DockingHelper.ActivateFirstDocument(dockingManager);
            }
            catch (Exception ex)
            {
                Utility.Log.Logger.Error(ex.ToString());
            }
        }
        private void SavePageDockAttrs(DockingManager dockManager)
        {
            // Collects the current page attributes from the outer manager and persists them for
            // InitDockPage to read at the next start.
            List<PageDockAttr> pageAttrls = CommonHelper.GetPageDockAttrs(dockManager);
            DockingHelper.SavePageAttrs(pageAttrls);
        }
        private void AddPageModuleItems(string pageTitle)
        {
            // Only the first saved page with a matching title is used; an unmatched title adds
            // nothing.
            List<PageDockAttr> pageAttrls = DockingHelper.GetPageAttrs();
            foreach (var pageAttr in pageAttrls)
            {
                if (pageAttr.PageTitle == pageTitle)
                {
                    foreach (var moduleItem in pageAttr.ModuleItems)
                    {
                        this.AddModulePane(moduleItem, false);
                    }
                    break;
                }
            }
        }
        private void AttachNewDocumentEvent(DocumentPane mainDocPane)
        {
            if (mainDocPane != null)
            {
                // Removing before adding keeps a single NewDocument handler on a pane that is
                // wired many times.
                mainDocPane.NewDocument -= new RoutedEventHandler(this.MainDocPane_NewDocument);
                mainDocPane.NewDocument += new RoutedEventHandler(this.MainDocPane_NewDocument);
            }
        }

        private DocumentContent AddPage(PageDockAttr pageAttr, object pageContent)
        {
            DocumentContent doc = null;
            // Nothing is added when either argument is null, and the caller receives null.
            if (null == pageAttr || pageContent == null)
            {
                doc = null;
                return null;
            }

            // Title and closeability come from the saved attributes rather than from the page
            // content.
            this.AddPage(WSDockingManager, pageContent, pageAttr.PageTitle, out doc, pageAttr.IsCloseable);
            return doc;
        }

        private DocumentPane AddPage(DockingManager dockManager, object pageContent, bool isCloseable = true)
        {
            DocumentContent doc = null;
            string pageTitle = string.Empty;
            // Non-BaseUserControl content gets an empty tab title.
            if (pageContent is BaseUserControl)
            {
                pageTitle = (pageContent as BaseUserControl).Title;
            }
            return this.AddPage(dockManager, pageContent, pageTitle, out doc, isCloseable);
        }

        private DocumentPane AddPage(DockingManager dockManager, object pageContent, string pageTitle, out DocumentContent doc, bool isCloseable = true)
        {
            // Every page tab gets a module popup and a visible new-document button.
            DocumentContent content = new DocumentContent()
            {
                Title = pageTitle,
                Content = pageContent,
                IsCloseable = isCloseable,
                TabPopupContent = new TabPopupModuleBox(), //tab标签弹出框设置
                IsShowNewDoc = Visibility.Visible
            };
            content.Loaded += this.PageContent_Loaded;
            // A blank ModuleItems placeholder keeps a back-reference to its tab, shows its icon,
            // and has the tab popup disabled.
            if (pageContent is ModuleItems)
            {
                var items = pageContent as ModuleItems;
                items.DocContainer = content;
                content.Icon = items.Icon;
                (content.TabPopupContent as UIElement).IsEnabled = false;
            }
            content.Closed += new EventHandler(this.DocumentContent_Closed);
            content.Loaded += (this.DocumentContent_Loaded);
            // The parent DocumentPane is read only after Show, which is what places the content
            // into a pane.
            content.Show(dockManager, false);
            content.Activate();
            DocumentPane newDocPane = content.Parent as DocumentPane;
            if (newDocPane != null)
            {
                newDocPane.IsShowNewDoc = Visibility.Visible;
            }

            doc = content;
            // Tooltip for the tab popup that adds function modules.
            doc.TabPopupToolTip = "添加功能模块";

            // Each pane that receives a page is wired for the new-document action.
            this.AttachNewDocumentEvent(newDocPane);

            return newDocPane;
        }

        private void PageContent_Loaded(object sender, RoutedEventArgs e)
        {
            ManagedContent doc = sender as ManagedContent;
            // Only content that sits directly in a DocumentPane is handled.
            if (doc == null || !(doc.Parent is DocumentPane))
                return;

            DocumentPane pane = doc.Parent as DocumentPane;
            // Acts only when the tab and its current pane disagree: for example a tab with Visible
            // in a pane that is not Visible sets that pane to Visible and wires its handler; equal
            // values return at once.
            if (pane == null || doc.IsShowNewDoc == pane.IsShowNewDoc)
                return;

            pane.IsShowNewDoc = Visibility.Visible;
            this.AttachNewDocumentEvent(pane);
        }

        protected void AddModulePane(ModuleItem moduleItem, bool isShowAsFloatingWindow)
        {
            // A null item, an empty ModuleClass or a type name that does not resolve returns
            // without any message.
            if (moduleItem == null || string.IsNullOrEmpty(moduleItem.ModuleClass))
                return;

            Type type = Type.GetType(moduleItem.ModuleClass);

            if (null == type)
                return;

            // moduleItem.Parameters are passed as constructor arguments, so the module class needs
            // a constructor that matches them.
            object pageContent = Activator.CreateInstance(type, moduleItem.Parameters);
            DockableContent newModuleContent = new DockableContent
            {
                Name = moduleItem.ModuleControlName,
                Title = moduleItem.ModuleTitle,
                Content = pageContent,
                Icon = new BitmapImage(new Uri(moduleItem.ModuleImage, UriKind.RelativeOrAbsolute)),
                FloatingWindowSize = moduleItem.ModuleSize
            };

            if (pageContent is FrameworkElement)
            {
                // The tab copies the page's DataContext, and its view-model type chooses the
                // custom tab header: quotes view models get CustomTabContent and ganged view
                // models get UcGangedGroupPanel.
                newModuleContent.DataContext = (pageContent as FrameworkElement).DataContext;
                if (newModuleContent.DataContext is FuturesQuotesViewModel)
                {
                    newModuleContent.CustomContent = new CustomTabContent();
                }
                else if (newModuleContent.DataContext is BaseGangedViewModel)
                {
                    newModuleContent.CustomContent = new UcGangedGroupPanel();
                }

                if (pageContent is BaseUserControl)
                {
                    BaseUserControl modulePage = pageContent as BaseUserControl;
                    modulePage.Icon = new BitmapImage(new Uri(moduleItem.ModuleImage, UriKind.RelativeOrAbsolute));
                    modulePage.SetManagedContent(newModuleContent);
                    // A control name already set on the page is kept; only an empty one is filled
                    // from the item.
                    if (string.IsNullOrEmpty(modulePage.ModuleItemInfo.ModuleControlName))
                        modulePage.ModuleItemInfo.ModuleControlName = moduleItem.ModuleControlName;
                }
            }

            // Without an active page there is no inner manager to dock into, so the first page is
            // activated, a failure message is shown and the new pane is dropped.
            if (WSDockingManager.ActiveContent == null)
            {
                DockingHelper.ActivateFirstDocument(WSDockingManager);
                ClientMessage.ShowMessage("添加模块面板失败");
                return;
            }
            bool  LockDockUI = SysGlobals.GlSysSettings.SysBaseSettings.SysGeneralSettins.LockDockUI;
            // When the dock UI is locked, outside startup restore, the module opens in its own
            // window instead of changing the docked layout.
            if (LockDockUI && isInitialize == false)
            {
                var page = ((ContentControl)newModuleContent).Content as BaseUserControl;
                var window = ClientHelper.CreateBaseWindow(page, true, true, true);
                window.Show();
                return;
            }

            this.ShowDockableContent(newModuleContent, isShowAsFloatingWindow, moduleItem.IsShowAsDocument);

        }

        private void ShowDockableContent(DockableContent newContent, bool isShowAsFloatingWindow, bool isShowAsDocument)
        {
            // The target is the inner manager of whichever page is active in the outer manager.
            DockingManager pageDockingManager = DockingHelper.FindCurrentPageDockingManager(WSDockingManager.ActiveContent);

            // IsShowAsDocument takes precedence over the floating flag.
            if (isShowAsDocument)
            {
                try
                {
                    newContent.ShowAsDocument(pageDockingManager);
                }
                catch (Exception ex)
                {
                    // If showing as a document throws, the pane is docked normally and the
                    // exception is logged.
                    newContent.Show(pageDockingManager);
                    Logger.Error(ex.ToString());
                }
            }
            else if (isShowAsFloatingWindow)
            {
                // Floating panes are anchored to the top and activated.
                newContent.ShowAsFloatingWindow(pageDockingManager, true, AnchorStyle.Top);
                newContent.Activate();
            }
            else
            {
                newContent.Show(pageDockingManager);
            }
        }

        /// <summary>
        /// Hides an inherited member of the same signature; this is the overload the messenger
        /// calls, and it requests floating display.
        /// </summary>
        protected new void AddModulePane(ModuleItem moduleItem)
        {
            this.AddModulePane(moduleItem, true);
        }

        #endregion

        public void SaveLayout()
        {
            string layoutFile = string.Empty;

            //保存界面分页信息
            this.SavePageDockAttrs(WSDockingManager);

            //保存布局面板
            DockingHelper.SaveWorkspaceLayout(WSDockingManager, SystemConfig.MainLayoutFileName);

            // Each page's inner layout goes to a file chosen by the page title.
            foreach (DocumentContent doc in WSDockingManager.Documents)
            {
                DockingManager pageDockingManager = DockingHelper.FindCurrentPageDockingManager(doc);
                if (pageDockingManager == null)
                    continue;
                // Raising Loaded first lets a page that was never shown run its first-load
                // restore, so the file is written from its restored layout.
                pageDockingManager.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));
                layoutFile = SystemConfig.GetCurrentPageLayoutFile(doc.Title);
                DockingHelper.SaveWorkspaceLayout(pageDockingManager, layoutFile);
            }
        }

        public void RestoreLayout()
        {
            // Queued on the UI dispatcher, so the work runs on the UI thread even when
            // RestoreDefaultLayout calls this from a thread-pool task.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                #region 初始化默认页面

                if (WSDockingManager.Documents.Count == 0)
                {
                    // With no pages left, the layout settings file is deleted before the pages are
                    // rebuilt; isInitialize is false here, so a locked dock UI opens saved modules
                    // as windows.
                    File.Delete(SystemConfig.SysLayoutSettingFile);
                    InitDockPage(WSDockingManager);
                }
                #endregion

                // Without an active page, the first page is activated, an error message is shown,
                // and the rest of the restore is skipped.
                if (WSDockingManager.ActiveContent == null)
                {
                    DockingHelper.ActivateFirstDocument(WSDockingManager);
                    ClientMessage.ShowMessage("恢复布局出错，请重试。");
                    return;
                }

                // The active page's tabs are restored before the outer layout is loaded.
                DockingHelper.RestoreTabDocumentContentLayout(WSDockingManager.ActiveContent);

                this.RestoreMainLayout();
            }));
        }

        public void RestoreMainLayout()
        {
            DockingHelper.LoadWorkspaceLayout(WSDockingManager, SystemConfig.MainLayoutFileName);

            // The first document pane found after loading is wired for the new-document action.
            DocumentPane mainDocPane = DockingHelper.GetRestoredFirstDocumentPane(WSDockingManager);
            this.AttachNewDocumentEvent(mainDocPane);
        }

        public void RestoreDefaultLayout()
        {
            // Default layout files overwrite the current ones (the true argument) before the
            // restore reads them.
            FileHelper.DirectoryCopy(SystemConfig.DefaultLayoutPath, SystemConfig.LayoutFilePath, true);
            Task.Run(() =>
            {
                this.RestoreLayout();
            });
        }

        public void LockDockUI(bool isLock)
        {

            var documents = WSDockingManager.Documents;
            List<ManagedContent> managedContents = new List<ManagedContent>();
            // Every page tab has its drag setting changed, even when no inner manager is found for
            // it.
            foreach (DocumentContent doc in documents)
            {
                // The inverse of isLock is copied into AllowDrag and AllowDrop on every tab,
                // module and container pane of each page.
                doc.AllowDrag = !isLock;

                var currentPageDockingManager = DockingHelper.FindCurrentPageDockingManager(doc);
                if (currentPageDockingManager == null)
                    continue;

                // The list is cleared and reused for each page, so modules from one page are not
                // counted again for the next.
                managedContents.Clear();
                DockingHelper.GetAllManagedContent(currentPageDockingManager, ref managedContents);
                foreach (var item in managedContents)
                {
                    item.AllowDrag = !isLock;
                    if (item.ContainerPane != null)
                    {
                        item.ContainerPane.AllowDrop = !isLock;
                    }
                }
            }
        }

        public void ShowTradeLoginWindow()
        {
            // Opens the trade login page as a modal window owned by this window.
            TradeLogin page = new TradeLogin();
            BaseWindow window = ClientHelper.CreateBaseWindow(this, page, true, false);
            window.ShowDialog();
        }

        public void ShowTaskbarNotifierWindow()
        {
            // Shows the notifier window and brings it to the front.
            App.TaskbarNotifier.Notify();
            App.TaskbarNotifier.Activate();
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        public void ShowChangePwdWindow()
        {

            // Modal password change window with a fixed size.
            SELREREX.TradePeak.Views.Settings.ChangPwd page = new Settings.ChangPwd();
            BaseWindow window = ClientHelper.CreateBaseWindow(this, page, true, false);
            window.ResizeMode = ResizeMode.NoResize;
            window.ShowDialog();

        }

        /// <summary>
        /// 系统设置
        /// </summary>
        public void ShowSettingsWindow()
        {
            // The settings page is a window itself, so it gets this window as owner and is shown
            // modally without a wrapper.
            Settings.Settings page = new Settings.Settings();
            page.Owner = this;
            page.ShowMinimizeButton = true;
            page.ShowMaximizeButton = false;
            page.ShowDialog();
        }

        public void ShowModuleBoxWindow()
        {
            // Module box shown in an 800 by 400 modal window.
            ModuleBox page = new ModuleBox();
            BaseWindow window = ClientHelper.CreateBaseWindow(this, page, 800, 400);
            window.ShowDialog();
        }

        public void ShowAboutUsWindow()
        {
            AboutUs page = new AboutUs();
            BaseWindow window = ClientHelper.CreateBaseWindow(this, page, true, false);
            window.ResizeMode = ResizeMode.NoResize;
            window.ShowDialog();
        }

        public void ShowKeyboardWindow()
        {
            // Keyboard shortcut list shown in a 600 by 500 modal window.
            KeyboardShort page = new KeyboardShort();
            BaseWindow window = ClientHelper.CreateBaseWindow(this, page, 600, 500);
            window.ShowDialog();
        }
        public void ShowQuoteServerListWindow()
        {
            // Quote server list in a fixed 560 by 420 modal window.
            QuoteServerList page = new QuoteServerList();
            BaseWindow window = ClientHelper.CreateBaseWindow(this, page, 560, 420);
            window.ResizeMode = ResizeMode.NoResize;
            window.ShowDialog();
        }
        public void ShowSetNoteCmdWindow()
        {
            // Note sending page in a fixed 400 by 330 modal window.
            SendNote page = new SendNote();
            BaseWindow window = ClientHelper.CreateBaseWindow(this, page, 400, 330);
            window.ResizeMode = ResizeMode.NoResize;
            window.ShowDialog();
        }

        public bool? DeleteUserDataWindow(object outParameter)
        {
            bool? isshow = null;


            ConfirmDialog confirmDelete = new ConfirmDialog
            {
                Owner = this,
                Topmost = true,
                Message = string.Format("{0}", outParameter)
            };
            isshow = confirmDelete.ShowDialog();

            // Returns the raw dialog result: true when confirmed, false or null otherwise.
            return isshow;
        }

    }
}
