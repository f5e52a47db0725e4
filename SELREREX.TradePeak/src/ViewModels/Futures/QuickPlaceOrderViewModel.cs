/*
 * Quick order view model that ties the base class's confirm-dialog flag to the stored
 * IsPopProxyCfm trade setting: the flag is read once at construction, then written back and
 * serialized each time SetIsShowConfirmOrderDialog runs.
 */
using SELREREX.TradePeak.Common;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class QuickPlaceOrderViewModel : BasePlaceOrderViewModel
    {
        public QuickPlaceOrderViewModel(IWindowView view)
            : base(view)
        {
            IsShowConfirmOrderDialog = SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.IsPopProxyCfm;
        }

        protected override void SetIsShowConfirmOrderDialog()
        {
            base.SetIsShowConfirmOrderDialog();
            SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.IsPopProxyCfm = IsShowConfirmOrderDialog;
            SysGlobals.SerializerSysSettings();
        }
    }
}
