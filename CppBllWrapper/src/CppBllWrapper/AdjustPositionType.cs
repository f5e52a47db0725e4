namespace CppBllWrapper
{
    /// <summary>
    /// Which positions an adjustment covers: the current contract, or all contracts.
    /// </summary>
    public enum AdjustPositionType
    {
        Current,
        All
    }
}
