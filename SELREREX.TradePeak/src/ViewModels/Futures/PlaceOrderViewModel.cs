/*
 * Order-entry view model that links the base trade view model's confirm-dialog switch to the saved
 * IsPopProxyCfm setting. The constructor reads the setting, and each change made through
 * SetIsShowConfirmOrderDialog writes it back and serializes the settings.
 */
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service.Futures;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    /// <summary>
    /// 委托下单
    /// </summary>
    public class PlaceOrderViewModel : BaseTradeViewModel
    {
        public PlaceOrderViewModel(IWindowView view) : base(view)
        {
            IsShowConfirmOrderDialog = SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.IsPopProxyCfm;
        }

        protected override void SetIsShowConfirmOrderDialog()
        {
            // The base class applies the change first, and only then is the new value stored.
            base.SetIsShowConfirmOrderDialog();
            SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.IsPopProxyCfm = IsShowConfirmOrderDialog;
            SysGlobals.SerializerSysSettings();
        }

    }
}
