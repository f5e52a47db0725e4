/*
 * Base for the app's user controls, hosted in AvalonDock panes or plain windows. On Loaded it
 * takes ManagedContent and DockingManager from its parent, hooks the host window's Closed event
 * when view-model cleanup is wanted, and wraps its content in a focusable element so the first
 * such control per window gets keyboard focus. On close the view model is cleaned up and
 * DataContext cleared, unless a floating window closes at the end of a drag. ZoomWindow builds a
 * second instance of the module from ModuleItemInfo and shows it in a pop-up.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.Common;
using AvalonDock;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SELREREX.TradePeak.Models;

namespace SELREREX.TradePeak.Views.Common
{
    public class BaseUserControl : UserControl, IUserControl
    {
        /// <summary>
        /// Shared per-window counter keyed by the window's hash code: the first control to wrap its
        /// content in a window stores 0 and takes focus, each later one increments the count and
        /// leaves focus alone; entries are removed in Window_Closed.
        /// </summary>
        static Dictionary<int, int> focusTimes = new Dictionary<int, int>();

        Window window;
        /// <summary>
        /// Each read refreshes the window field, which InitFocusableContent and Cleanup then use as
        /// the last known host window.
        /// </summary>
        private Window Window
        {
            get
            {
                window = Window.GetWindow(this);
                return window;
            }
        }

        /// <summary>
        /// Cleanup disposes the view model only while this is true; Cleanup recomputes it for
        /// floating windows.
        /// </summary>
        bool requireCleanup = true;

        //模块信息。比如模块所对应的类型，图片，宽高等等
        ModuleItem moduleItemInfo;

        public ModuleItem ModuleItemInfo
        {
            get { return moduleItemInfo; }
            set { moduleItemInfo = value; }
        }

        public DockingManager DockingManager { get; private set; }

        AvalonDock.ManagedContent managedContent;
        public ManagedContent ManagedContent
        {
            get { return managedContent; }
            // Null is ignored, so an earlier ManagedContent is kept; DockingManager is updated
            // only when the new content already has a manager.
            private set
            {
                if (value == null) return;

                managedContent = value;
                if (managedContent.Manager != null)
                {
                    DockingManager = managedContent.Manager;
                }
            }
        }

        #region 依赖属性
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Icon.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BaseUserControl), new PropertyMetadata(null));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, (string)value); }
        }

        // Using a DependencyProperty as the backing store for Title.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(BaseUserControl), new PropertyMetadata(string.Empty));
        #endregion
        public BaseUserControl()
        {
            this.Loaded += new RoutedEventHandler(BaseUserControl_Loaded);
        }

        private void BaseUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Parent is ManagedContent)
            {
                ManagedContent = this.Parent as ManagedContent;
                DockingManager = ManagedContent.Manager;
            }

            bool isVMPrevParentFloatingWindow = SysGlobals.CheckVMPrevWindowIsFloatingWindow(this);

            if (isVMPrevParentFloatingWindow)
            {
                requireCleanup = true;
            }

            // Closed is hooked only when SysGlobals reports the view model needs cleanup or the
            // previous host was a floating window; otherwise closing the window never calls
            // Cleanup.
            if (SysGlobals.CheckVMRequireCleanup(this) || isVMPrevParentFloatingWindow)
            {
                AttachWindowClose();
            }

            InitFocusableContent();
        }

        /// <summary>
        /// 外部设置ManagedContent
        /// </summary>
        /// <param name="mc"></param>
        internal void SetManagedContent(ManagedContent mc)
        {
            if (mc == null) return;

            ManagedContent = mc;

            // Removing before adding keeps one handler attached even if SetManagedContent is
            // called repeatedly with the same content.
            ManagedContent.Loaded -= ManagedContent_Loaded;
            ManagedContent.Loaded += new RoutedEventHandler(ManagedContent_Loaded);
        }

        protected virtual void ManagedContent_Loaded(object sender, RoutedEventArgs e)
        {
            ManagedContent mc = sender as ManagedContent;
            if (mc == null) return;

            if (DockingManager == null && mc.Manager != null)
            {
                DockingManager = mc.Manager;
            }

            if (!(mc.Content is BaseUserControl)) return;

            ModuleItem item = (mc.Content as BaseUserControl).ModuleItemInfo;
            // Only unnamed panes get a name, generated by
            // CommonHelper.GenericModuleUniqueControlName from the manager and the content's
            // ModuleItemInfo.
            if (string.IsNullOrEmpty(mc.Name))
            {

                mc.Name = CommonHelper.GenericModuleUniqueControlName(mc.Manager, item, "");
            }
        }



        //给最外层添加一层Content,这样的话不管里面加载什么内容，可以保证输入焦点在整个Content上
        private void InitFocusableContent()
        {
            //简单地排除几个模块，输入框类的model请不要添加
            if (this is KlineShareUc || this is KLineChart || this is TimeSharingChart || this is MarketDetails
                || this is KeyboardWizard) return;

            if (this is UserControlCustomPage) return;

            // FocusableContent is a ButtonBase, which can take keyboard focus, so wrapping the
            // original content lets the whole control receive focus whatever it contains.
            FocusableContent fc = new FocusableContent()
            {
                Content = this.Content
            };

            this.Content = fc;


            // Reading Window also refreshes the window field used on the next line; a control not
            // yet in a window is wrapped but not counted.
            if (Window == null) return;

            int key = window.GetHashCode();

            if (focusTimes.ContainsKey(key))
                focusTimes[key]++;
            else
                focusTimes.Add(key, 0);

            if (focusTimes[key] == 0)
            {
                SetFocusableContent();
            }
        }

        //设置该控件成为当前窗口的输入焦点目标
        protected void SetFocusableContent()
        {
            FocusableContent fc = this.Content is FocusableContent ? this.Content as FocusableContent : null;
            if (fc != null)
                fc.Focus();
        }

        private void AttachWindowClose()
        {
            if (Window != null)
            {
                Window.Closed -= Window_Closed;
                Window.Closed += new EventHandler(Window_Closed);
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Window closedWindow = sender as Window;
            if (closedWindow != null)
                focusTimes.Remove(closedWindow.GetHashCode());
            Cleanup();
        }

        public void Cleanup()
        {
            // A floating window that closes at the end of a drag sets requireCleanup to false so
            // the view model survives the move; any other floating window close allows cleanup.
            if (window is FloatingWindow)
                requireCleanup = !(window as FloatingWindow).CloseOnEndDrag;

            //dc的类型必须是ViewModelCore,因此UserControl中必须有DataContext
            if (this.DataContext is ViewModelCore && requireCleanup)
            {
                (this.DataContext as ViewModelCore).Cleanup();

                // Clearing DataContext stops bindings from reading the cleaned-up view model, and
                // a second Cleanup call does nothing because DataContext is no longer a
                // ViewModelCore.
                if (this.DataContext != null)
                    this.DataContext = null;
            }
        }

        /// <summary>
        /// 弹出一个新窗口来显示该Module
        /// </summary>
        /// <param name="isFull"></param>
        public virtual void ZoomWindow(bool isFull)
        {
            // A new instance is created instead of moving this control, so the original stays
            // where it is; without ModuleItemInfo nothing is shown.
            BaseUserControl ucCreate = CreateUserControl();
            if (ucCreate == null) return;

            AnimationPopWindow window = new AnimationPopWindow();
            window.PressEscKeyToClose = true;
            window.DisableAltF4 = true; //屏蔽alt+F4键
            ContentControl cc = window.FindName("UcContent") as ContentControl;

            SetGroupIds(ucCreate);

            cc.Content = ucCreate;
            window.Title = string.IsNullOrEmpty(ucCreate.Title) ? string.Empty : ucCreate.Title;
            window.Icon = ucCreate.Icon;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            if (isFull)
            {
                window.WindowState = WindowState.Normal;    //WindowState.Maximized;会造成标题栏消失
                window.Width = double.NaN;
                window.Height = double.NaN;
            }
            else
            {
                window.Width = ucCreate.ModuleItemInfo.ModuleSize.Width;
                window.Height = ucCreate.ModuleItemInfo.ModuleSize.Height;
            }
            window.Show();
        }

        void SetGroupIds(BaseUserControl uc)
        {
            if (uc.DataContext is BaseGangedViewModel && this.DataContext is BaseGangedViewModel)
            {
                BaseGangedViewModel diagVM = uc.DataContext as BaseGangedViewModel;
                BaseGangedViewModel baseUControlVM = this.DataContext as BaseGangedViewModel;

                // Clearing first makes the new view model's group list an exact copy of this
                // one's.
                diagVM.GroupIds.Clear();
                foreach (GroupID gid in baseUControlVM.GroupIds)
                {
                    diagVM.GroupIds.Add(gid);
                }
            }
        }
        private BaseUserControl CreateUserControl()
        {
            if (moduleItemInfo == null || string.IsNullOrEmpty(moduleItemInfo.ModuleClass)) return null;

            // ModuleClass is resolved with Type.GetType, so types outside the calling assembly and
            // mscorlib need an assembly-qualified name; an unknown name yields null.
            Type tmpType = Type.GetType(moduleItemInfo.ModuleClass);
            if (null == tmpType) return null;

            // Parameters are passed as constructor arguments, so a matching constructor must
            // exist; the result is null when the type is not a BaseUserControl.
            object obj = Activator.CreateInstance(tmpType, moduleItemInfo.Parameters);

            if (obj is BaseUserControl)
            {
                (obj as BaseUserControl).Icon = new BitmapImage(new Uri(moduleItemInfo.ModuleImage, UriKind.RelativeOrAbsolute));
            }

            return obj as BaseUserControl;
        }

        /// <summary>
        /// 模拟焦点的内容
        /// </summary>
        private class FocusableContent : System.Windows.Controls.Primitives.ButtonBase
        {
        }
    }
}
