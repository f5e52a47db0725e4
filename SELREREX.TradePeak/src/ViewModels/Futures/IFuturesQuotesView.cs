using System.Collections.Generic;
using CppBllWrapper;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    /// <summary>
    /// The quote board, as its view model sees it.
    /// </summary>
    public interface IFuturesQuotesView : IWindowView
    {
        void ScrollGridToDataRow(object data);

        void AddToCustomQuote(List<CodeID> codeIdList, CodeID refCodeId);
    }
}
