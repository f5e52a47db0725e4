/*
 * Code-behind for a simple order-entry view whose view model receives this control. Through it the
 * view model can open a modal ConfirmPlaceOrder dialog (500×400) bound to the first parameter, and
 * later close it. The open window is kept per ViewName in dicWindow, and HideWindows reads it from
 * there. ZoomWindow passes straight to the base class.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// SimplePlaceOrder.xaml 的交互逻辑
    /// </summary>
    public partial class SimplePlaceOrder : BaseUserControl, IWindowView
    {
        private Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public SimplePlaceOrder()
        {
            InitializeComponent();

            DataContext = new SimplePlaceOrderViewModel(this);
        }

        /// <summary>
        /// 根据viewName打开弹出窗口
        /// </summary>
        /// <param name="viewName">viewName</param>
        /// <param name="outParameter">输出参数</param>
        /// <param name="parameters">输入参数</param>
        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            bool? res = null;
            BaseWindow window = null;
            BaseUserControl usercontrol = null;

            switch (viewName)
            {
                case ViewName.ConfirmPlaceOrder:
                    // Without parameters no window is built and ShowWindows returns null.
                    if (parameters != null && parameters.Length > 0)
                    {
                        usercontrol = new ConfirmPlaceOrder() { DataContext = parameters[0] };
                        window = ClientHelper.CreateBaseWindow(this, usercontrol, 500, 400, true, false, true);

                        if (dicWindow.ContainsKey(ViewName.ConfirmPlaceOrder))
                        {
                            dicWindow[ViewName.ConfirmPlaceOrder] = window;
                        }
                        else
                        {
                            dicWindow.Add(ViewName.ConfirmPlaceOrder, window);
                        }
                    }
                    break;
            }

            if (window != null)
            {
                // Blocks until the confirmation closes and returns its DialogResult.
                res = window.ShowDialog();
            }

            return res;
        }

        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="viewName">viewName</param>
        public void HideWindows(ViewName viewName)
        {
            // Closes the window last stored for the name; the entry stays, so later calls reach
            // the same window object.
            if (dicWindow.ContainsKey(viewName))
            {
                dicWindow[viewName].Close();
            }
        }

        public void ZoomWindow(bool isFull)
        {
            // Passes isFull unchanged to the base implementation.
            base.ZoomWindow(isFull);
        }
    }
}
