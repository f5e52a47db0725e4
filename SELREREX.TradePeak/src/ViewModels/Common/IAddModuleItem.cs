using SELREREX.TradePeak.Models;

namespace SELREREX.TradePeak.ViewModels.Common
{
    /// <summary>
    /// The module picker page: puts the chosen page into its tab.
    /// </summary>
    public interface IAddModuleItem
    {
        void AddModuleItem(ModuleItem moduleItem);
    }
}
