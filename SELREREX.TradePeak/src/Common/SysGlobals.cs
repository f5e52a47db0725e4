/*
 * Keeps process-wide state in static properties: settings, custom quote codes, the current user,
 * logged-in trade users keyed by string, the public IP and the window layout.
 * SerializerSysSettings saves the settings as XML. The DPI scale factors are measured lazily from
 * the main window. A dictionary keyed by view-model hash code records the window that last hosted
 * each view model, and both Check methods read it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media;
using AvalonDock;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Common
{
    /// <summary>
    /// 全局实体类
    /// </summary>
    public class SysGlobals
    {
        /// <summary>
        /// 系统设置
        /// </summary>
        public static SysSettings GlSysSettings { get; set; }

        /// <summary>
        /// 系统中自选组代码列表
        /// </summary>
        public static List<CustomQuoteItem> CustomQuoteList { get; set; }

        /// <summary>
        /// 当前用户实体
        /// </summary>
        public static UserEntity CurrentUser { get; set; }

        /// <summary>
        /// 已登录交易员信息
        /// </summary>
        private static Dictionary<string, TradeUserEntity> loggedTradeUsers = null;

        /// <summary>
        /// 已登录交易员信息
        /// </summary>
        public static Dictionary<string, TradeUserEntity> LoggedTradeUsers
        {
            // Created on first read, so callers never get null. With no setter, the same
            // dictionary is kept for the life of the process.
            get { return loggedTradeUsers ?? (loggedTradeUsers = new Dictionary<string, TradeUserEntity>()); }
        }

        /// <summary>
        /// 外网Ip地址
        /// </summary>
        public static string PublicIP { get; set; }

        /// <summary>
        /// 系统窗体布局
        /// </summary>
        public static SystemLayout SysLayout { get; set; }

        public static void SerializerSysSettings()
        {
            // Writes GlSysSettings to SystemConfig.SysSettingsFile in UTF-16, because
            // Encoding.Unicode is UTF-16.
            Serializer.XmlSerializerToFile(GlSysSettings, SystemConfig.SysSettingsFile, Encoding.Unicode);
        }

        /// <summary>
        /// 获取X方向缩放系数
        /// </summary>
        public static double DPI_X
        {
            get
            {
                // Zero means not yet measured. If the main window has no presentation source yet,
                // nothing is stored, and the next read tries again.
                if (dpiX.Equals(0))
                {
                    GetSystemDPI();
                }
                // Returns 1, meaning no scaling, while the value is still 0; this test also
                // catches NaN.
                if (!(dpiX > 0))
                {
                    return 1;
                }
                return dpiX; 
            }
        }

        /// <summary>
        /// 获取Y方向缩放系数
        /// </summary>
        public static double DPI_Y
        {
            get
            {
                if (dpiY.Equals(0))
                {
                    GetSystemDPI();
                }
                if (!(dpiY > 0))
                {
                    return 1;
                }
                return dpiY;
            }
        }

        /// <summary>
        /// 测量系统缩放系数
        /// </summary>
        private static double dpiX = 0;
        private static double dpiY = 0;

        private static void GetSystemDPI()
        {
            if (PresentationSource.FromVisual(Application.Current.MainWindow) != null)
            {
                // TransformToDevice maps 96-DPI units to pixels. For example, at 144 DPI, M11 and
                // M22 are both 1.5.
                Matrix m = PresentationSource.FromVisual(Application.Current.MainWindow).CompositionTarget.TransformToDevice;
                dpiX = m.M11;
                dpiY = m.M22;
            }
        }


        /// <summary>
        /// Equality compares only the XOR of the window hash and the window type's hash.
        /// </summary>
        private struct WindowHashCode
        {
            public int HashCode { get; set; }
            public Type WindowType { get; set; }

            public override bool Equals(object obj)
            {
                return obj.GetHashCode() == GetHashCode();
            }

            public override int GetHashCode()
            {
                return HashCode ^ WindowType.GetHashCode();
            }
        }
        /// <summary>
        /// 保存其清理权的ViewModel
        /// </summary>
        private static Dictionary<int, WindowHashCode> registerCleanupVMs;
        private static Dictionary<int, WindowHashCode> RegisterCleanupVMs
        {
            get
            {
                return registerCleanupVMs ?? (registerCleanupVMs = new Dictionary<int, WindowHashCode>());
            }
        }

        /// <summary>
        /// 通过注册清理权，检测当前的ViewModel是否需要清理
        /// </summary>
        /// <param name="uc"></param>
        public static bool CheckVMRequireCleanup(BaseUserControl uc)
        {
            if (uc == null)
                return false;
            object vm = uc.DataContext;
            Window win = Window.GetWindow(uc);
            if (vm == null || win == null)
                return false;

            bool isRegistered = false;

            int hashCode = vm.GetHashCode();
            var windowHashCode = new WindowHashCode { HashCode = win.GetHashCode(), WindowType = win.GetType() };
            // Keyed by hash code rather than by reference. The first sighting of a view model adds
            // an entry and returns true. Each later call records the new window and returns false.
            // For example, if A is in W1 the call returns true; after A moves to W2 it returns
            // false and the entry now holds W2.
            if (RegisterCleanupVMs.ContainsKey(hashCode))
            {
                isRegistered = true;
                RegisterCleanupVMs[hashCode] = windowHashCode;
            }
            else
            {
                RegisterCleanupVMs.Add(hashCode, windowHashCode);
            }
            return !isRegistered;
        }

        /// <summary>
        /// Reads the window stored by the last CheckVMRequireCleanup, so call it before that method
        /// overwrites the entry.
        /// </summary>
        public static bool CheckVMPrevWindowIsFloatingWindow(BaseUserControl uc)
        {
            if (uc == null)
                return false;
            object vm = uc.DataContext;
            Window win = Window.GetWindow(uc);
            if (vm == null || win == null)
                return false;
            int hashCode = vm.GetHashCode();
            if (RegisterCleanupVMs.ContainsKey(hashCode))
            {
                // Returns true only if the stored window type's direct base class is
                // FloatingWindow; deeper subclasses, or FloatingWindow itself, return false.
                if (RegisterCleanupVMs[hashCode].WindowType.BaseType == typeof(FloatingWindow))
                    return true;
                else
                    return false;
            }
            return false;
        }
    }
}
