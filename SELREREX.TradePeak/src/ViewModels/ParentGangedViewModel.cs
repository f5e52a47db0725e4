/*
 * Linked-view model for a user control: besides the base zoom behaviour, it forwards ZoomWindow to
 * the control it was built with.
 */
using SELREREX.TradePeak.Models;
using SELREREX.Utility;

namespace SELREREX.TradePeak.ViewModels
{
    public class ParentGangedViewModel : BaseGangedViewModel
    {

        private IUserControl view;
        public ParentGangedViewModel(IUserControl view)
        {
            this.view = view;
        }

        protected override void ZoomWindow()
        {
            base.ZoomWindow();
            view.ZoomWindow(true);
        }
    }
}
