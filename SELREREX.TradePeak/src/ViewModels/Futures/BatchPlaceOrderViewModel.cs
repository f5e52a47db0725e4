/*
 * Declares an empty view model derived from BaseGangedViewModel whose parameterless constructor
 * adds nothing beyond the base.
 */
using CppBllWrapper;

using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Common;
using GalaSoft.MvvmLight.CommandWpf;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class BatchPlaceOrderViewModel : BaseGangedViewModel
    {
        public BatchPlaceOrderViewModel()
        { }
    }
}
