namespace SELREREX.TradePeak.ViewModels
{
    /// <summary>
    /// A module view that can be shown zoomed in its own window.
    /// </summary>
    public interface IUserControl
    {
        void ZoomWindow(bool isFull);
    }
}
