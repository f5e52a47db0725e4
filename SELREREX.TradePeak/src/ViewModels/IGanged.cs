namespace SELREREX.TradePeak.ViewModels
{
    /// <summary>
    /// Marks a view model that takes part in linkage groups (see BaseGangedViewModel).
    /// </summary>
    public interface IGanged
    {
    }
}
