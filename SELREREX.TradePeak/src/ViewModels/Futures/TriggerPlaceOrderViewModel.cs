/*
 * Trigger-order entry form. The confirm-before-order flag starts from the global IsPopFireCfm
 * setting, and each change to it is written back to that setting and saved at once.
 */
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class TriggerPlaceOrderViewModel : BasePlaceOrderViewModel
    {
        public TriggerPlaceOrderViewModel(IWindowView view) : base(view)
        {
            IsShowConfirmOrderDialog = SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.IsPopFireCfm;
        }

        protected override void SetIsShowConfirmOrderDialog()
        {
            base.SetIsShowConfirmOrderDialog();
            SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.IsPopFireCfm = IsShowConfirmOrderDialog;
            // Saves the whole system settings so the choice lasts beyond this window.
            SysGlobals.SerializerSysSettings();
        }
    }
}
