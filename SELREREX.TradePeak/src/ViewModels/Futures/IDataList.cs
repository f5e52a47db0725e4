namespace SELREREX.TradePeak.ViewModels.Futures
{
    /// <summary>
    /// A list module, as its view model sees it: opens and closes the dialogs named by ViewName
    /// (data is what the dialog works on), zooms, and scrolls its grid to a row.
    /// </summary>
    public interface IDataList
    {
        bool? ShowWindows(ViewName viewName, object data = null, params object[] parameters);

        void HideWindows(ViewName viewName);

        void ZoomWindow(bool isFull);

        void ScrollGridToDataRow(object data);
    }
}
