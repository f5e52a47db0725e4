using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.ViewModels
{
    /// <summary>
    /// A module that fills the main window's toolbar itself when it becomes active.
    /// </summary>
    public interface IToolBar
    {
        void SetToolBar(MainToolbar toolBar);
    }
}
