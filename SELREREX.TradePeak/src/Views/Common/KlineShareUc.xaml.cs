/*
 * Hosts one contract's K-line chart and its time-sharing chart in a single content area, and Enter
 * or F5 swaps between them. Both charts are created lazily with the current code and registered as
 * ganged child view models. Each chart's code change is echoed to the other, so both stay on the
 * same code. The module parameters, the docked pane name and the title follow whichever chart is
 * visible. When docked, ManagedContent_Loaded starts the K-line data; in a plain window, the
 * Loaded handler adds a toolbar to that window and starts the data instead.
 */
using AvalonDock;
using CppBllWrapper;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels;
using SELREREX.Utility;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// KlineShareUc.xaml 的交互逻辑
    /// </summary>
    public partial class KlineShareUc : BaseUserControl, IToolBar
    {
        public KlineShareUcViewModel ViewModel
        {
            get
            {
                return DataContext as KlineShareUcViewModel;
            }
        }
        private bool isInitialized;
        private CodeID curCodeId;
        private KLineChart kLineChartInstance;
        /// <summary>
        /// Created on first read from curCodeId, so that field must be set before the first access.
        /// The view model must also already be the DataContext, otherwise the chart is never added
        /// to the ganged list.
        /// </summary>
        private KLineChart KLineChartInstance
        {
            get
            {
                if (kLineChartInstance == null)
                {
                    kLineChartInstance = new KLineChart(curCodeId);
                    kLineChartInstance.ViewModel.CodeIDChanged += new EventHandler(KlineViewModel_CodeIDChanged);
                    kLineChartInstance.ViewModel.TimeTypeChanged += new EventHandler(ViewModel_TimeTypeChanged);
                    if (ViewModel != null)
                    {
                        ViewModel.SubGangedViewModelList.Add(kLineChartInstance.ViewModel);
                    }
                }
                return kLineChartInstance;
            }
        }
        private TimeSharingChart timeSharingChartInstance;
        /// <summary>
        /// Same lazy pattern as the K-line chart but with no TimeTypeChanged subscription; only the
        /// K-line title in SetTitle shows a time type.
        /// </summary>
        private TimeSharingChart TimeSharingChartInstance
        {
            get
            {
                if (timeSharingChartInstance == null)
                {
                    timeSharingChartInstance = new TimeSharingChart(curCodeId);
                    timeSharingChartInstance.ViewModel.CodeIDChanged += new EventHandler(TimeSharingViewModel_CodeIDChanged);

                    if (ViewModel != null)
                    {
                        ViewModel.SubGangedViewModelList.Add(timeSharingChartInstance.ViewModel);
                    }
                  
                }
                return timeSharingChartInstance;
            }
        }

        #region 构造
        /// <summary>
        /// isAddToolBar is assigned after the chained constructor has run InitData. That is still
        /// early enough, because only the Loaded handler reads it.
        /// </summary>
        public KlineShareUc(CodeID codeId, bool isDefaultK, bool isAddToolBar) : this(codeId, isDefaultK)
        {
            this.isAddToolBar = isAddToolBar;
        }

        public KlineShareUc(CodeID codeId, bool isDefaultK)
        {
            InitializeComponent();

            // The view model becomes the DataContext before InitData runs, so the lazy chart
            // getters can add their view models to SubGangedViewModelList.
            DataContext = new KlineShareUcViewModel(this);

            curCodeId = codeId;

            InitData(isDefaultK);
        }

        /// <summary>
        /// The single-argument form opens on the K-line chart.
        /// </summary>
        public KlineShareUc(CodeID codeId):this(codeId,true)
        {
        }
        #endregion

        #region KlineShareUc实现
        private bool isAddToolBar = true;
        /// <summary>
        /// One panel instance per control, which the Loaded handler moves into the window's toolbar
        /// grid each time it runs.
        /// </summary>
        private GangedGroupPanel ggp = new GangedGroupPanel() { HorizontalAlignment = HorizontalAlignment.Right };
        private void InitData(bool isDefaultK)
        {
            KeyDown += KlineShareUc_PreviewKeyDown;
            Loaded += KlineShareUc_Loaded;

            Focusable = true;
            ModuleItemInfo = ModuleItemConstant.KlineShareUc.Clone() as ModuleItem;

            isKLineChart = isDefaultK;

            if (isDefaultK)
            {
                ShareContent.Content = KLineChartInstance;
                ViewModel.ViewModel = KLineChartInstance.ViewModel;
                // curCodeId is refreshed from the chart view model, so later work uses the code
                // that view model holds.
                curCodeId = KLineChartInstance.ViewModel.CurCodeID;
            }
            else
            {
                ShareContent.Content = TimeSharingChartInstance;
                ViewModel.ViewModel = TimeSharingChartInstance.ViewModel;
                curCodeId = TimeSharingChartInstance.ViewModel.CurCodeID;
            }

            // This always reads the K-line chart's code, so the K-line chart is created here even
            // when the control opens on the time-sharing chart.
            ResetModuleItemInfo(KLineChartInstance.ViewModel.CurCodeID);
            
        }

        /// <summary>
        /// The module parameters and pane name follow the K-line code. A time-sharing chart that
        /// already exists is moved to the same code. The Equals check skips that move when the
        /// codes already match, which ends the exchange if the move raises CodeIDChanged back here.
        /// </summary>
        private void KlineViewModel_CodeIDChanged(object sender, EventArgs e)
        {
            ResetModuleItemInfo(KLineChartInstance.ViewModel.CurCodeID);
            if (timeSharingChartInstance != null)
            {
                if (!timeSharingChartInstance.ViewModel.CurCodeID.Equals(KLineChartInstance.ViewModel.CurCodeID))
                {
                    TimeSharingChartInstance.ViewModel.ChangeCodeIDExecute(KLineChartInstance.ViewModel.CurCodeID);
                }
            }
            SetTitle();
        }

        /// <summary>
        /// Mirror of the K-line handler, except that it does not call SetTitle.
        /// </summary>
        private void TimeSharingViewModel_CodeIDChanged(object sender, EventArgs e)
        {
            ResetModuleItemInfo(TimeSharingChartInstance.ViewModel.CurCodeID);
            if (kLineChartInstance != null)
            {
                if (!kLineChartInstance.ViewModel.CurCodeID.Equals(TimeSharingChartInstance.ViewModel.CurCodeID))
                {
                    KLineChartInstance.ViewModel.ChangeCodeIDExecute(TimeSharingChartInstance.ViewModel.CurCodeID);
                }
            }
        }

        /// <summary>
        /// A new period changes the K-line title text and republishes the toolbar message; the
        /// module parameters are left as they are.
        /// </summary>
        private void ViewModel_TimeTypeChanged(object sender, EventArgs e)
        {
            SetTitle();
            SetupToolBar();
        }

        /// <summary>
        /// Parameters hold the code and the visible chart type. When the control sits in a
        /// ManagedContent, the pane's Name is regenerated from the module info through the
        /// DockingManager. Outside a pane, only Parameters change.
        /// </summary>
        private void ResetModuleItemInfo(CodeID codeID)
        {
            ModuleItemInfo.Parameters = new object[] { codeID, isKLineChart };
            ManagedContent mc = Parent as ManagedContent;

            if (mc != null)
            {
                mc.Name = CommonHelper.GenericModuleUniqueControlName(DockingManager, ModuleItemInfo, "");
            }
        }

        /// <summary>
        /// The K-line title reads "&lt;chart title&gt; &lt;code&gt; &lt;period description&gt;" and
        /// the time-sharing title reads "&lt;chart title&gt; &lt;code&gt;". The pane title is set
        /// when docked. The window title is set only for a separate window that is neither the main
        /// window nor an AvalonDock FloatingWindow.
        /// </summary>
        private void SetTitle()
        {
            string title = string.Empty;
            if (isKLineChart)
            {
                title = string.Format("{0} {1} {2}", KLineChartInstance.Title, KLineChartInstance.ViewModel.CurCodeID.code, CommonHelper.GetTimeTypeDescription(KLineChartInstance.ViewModel.TimeType));
            }
            else
            {
                title = string.Format("{0} {1}", TimeSharingChartInstance.Title, TimeSharingChartInstance.ViewModel.CurCodeID.code);
            }

            if (ManagedContent != null)
            {
                ManagedContent.Title = title;
            }
            
            Window window = Window.GetWindow(this);
            if (window != null 
                && window != Application.Current.MainWindow && !(window is FloatingWindow))
            {
                window.Title = title;
            }
        }

        /// <summary>
        /// Returns early when the K-line view model already reports it is initialized. Otherwise it
        /// passes the same uid to the chart and to its view model. Reading KLineChartInstance here
        /// creates the chart if it does not exist yet.
        /// </summary>
        private void InitKLineData(string kLineUid)
        {
            if (kLineChartInstance != null && kLineChartInstance.ViewModel.IsInitialized)
            {
                return;
            }
            KLineChartInstance.SetKLineUID(kLineUid);
            KLineChartInstance.ViewModel.InitData(kLineUid);
        }

        /// <summary>
        /// Runs on every load. Taking focus lets the KeyDown handler receive keys.
        /// </summary>
        private void KlineShareUc_Loaded(object sender, RoutedEventArgs e)
        {
            Focus();
            
            // A null DockingManager means the control sits in a standalone window rather than a
            // docked pane.
            if (DockingManager == null)
            {
                if (isAddToolBar)
                {
                    toolBar = new MainToolbar();
                    Grid tempGrid = new Grid() { Margin=new Thickness{ Right=10} };
                    tempGrid.Children.Add(toolBar);
                    // A WPF element can have only one parent panel, so ggp is removed from the
                    // grid an earlier load gave it before it is added to the new one.
                    Panel oldPanel = ggp.Parent as Panel;
                    if (oldPanel != null)
                    {
                        oldPanel.Children.Remove(ggp);
                    }
                    tempGrid.Children.Add(ggp);
                    ggp.DataContext = DataContext;
                    Window window = Window.GetWindow(this);
                    if (window is BaseWindow && window != Application.Current.MainWindow)
                    {
                        (window as BaseWindow).SetMenuContent(tempGrid);
                    }
                }
                // The parameterless overload derives the uid from the module info and sets
                // isInitialized, so later loads do not reload the data.
                InitKLineData();
            }
            
            SetTitle();
        }
        
        /// <summary>
        /// Docked path: the uid is the module control name. Unlike the parameterless overload, this
        /// does not set isInitialized, so repeat calls depend on the view model's IsInitialized
        /// check.
        /// </summary>
        protected override void ManagedContent_Loaded(object sender, RoutedEventArgs e)
        {
            base.ManagedContent_Loaded(sender, e);
            if (isInitialized)
            {
                return;
            }

            string kLineUid = ModuleItemInfo.ModuleControlName;
            InitKLineData(kLineUid);

            SetTitle();
        }

        private void KlineShareUc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter and F5 toggle the charts. Escape closes the host window only when the control
            // is not inside a ManagedContent and that window is not the main window.
            switch (e.Key)
            {
                case Key.Return:
                case Key.F5:
                    SwitchKLineOrTimeSharingChart();
                    e.Handled = true;
                    break;
                case Key.Escape:
                    if (Parent as ManagedContent == null)
                    {
                        Window window = Window.GetWindow(this);
                        if (window != null && window != Application.Current.MainWindow)
                        {
                            window.Close();
                        }
                    }
                    e.Handled = true;
                    break;
            }
            // Every key, including those handled above, is then passed to the visible chart's own
            // key handler.
            if (isKLineChart)
            {
                KLineChartInstance.KLineChart_PreviewKeyDown(KLineChartInstance, e);
            }
            else
            {
                TimeSharingChartInstance.TimeSharingChart_PreviewKeyDown(TimeSharingChartInstance, e);
            }

        }

        public void InitKLineData()
        {
            if (isInitialized)
            {
                return;
            }
            // The uid comes from GenericModuleContentName here, while the docked path uses
            // ModuleControlName.
            string kLineUid = CommonHelper.GenericModuleContentName(ModuleItemInfo, "");
            InitKLineData(kLineUid);
            isInitialized = true;
        }

        public bool isKLineChart = true;
        /// <summary>
        /// Only switching to the K-line chart loads data in this method. After the swap, the module
        /// info, toolbar and title are updated from the new current code. Example: starting on the
        /// K-line chart, F5 sets isKLineChart false, shows the time-sharing chart, and Parameters
        /// become {code, false}.
        /// </summary>
        public void SwitchKLineOrTimeSharingChart()
        {
            if (isKLineChart)
            {
                isKLineChart = false;
                ShareContent.Content = TimeSharingChartInstance;
                ViewModel.ViewModel = TimeSharingChartInstance.ViewModel;
                curCodeId = TimeSharingChartInstance.ViewModel.CurCodeID;
            }
            else
            {
                isKLineChart = true;
                ShareContent.Content = KLineChartInstance;
                ViewModel.ViewModel = KLineChartInstance.ViewModel;
                curCodeId = KLineChartInstance.ViewModel.CurCodeID;
                InitKLineData();
            }
            ResetModuleItemInfo(curCodeId);
            SetupToolBar();
            SetTitle();
        }

        MainToolbar toolBar;
        /// <summary>
        /// Keeps the first non-null toolbar it receives; later calls leave it unchanged.
        /// </summary>
        public void SetToolBar(MainToolbar toolBar)
        {
            if (this.toolBar == null && toolBar != null)
            {
                this.toolBar = toolBar;
            }
        }

        /// <summary>
        /// Broadcasts through the MvvmLight Messenger on the SystemToolBar token, carrying this
        /// control and the stored toolbar as Sender. The stored toolbar may still be null.
        /// </summary>
        private void SetupToolBar()
        {
            Messenger.Default.Send(new ToolBarMessage(this) { Sender = toolBar }, MessageIDs.SystemToolBar);
        }
        #endregion
    }
}
