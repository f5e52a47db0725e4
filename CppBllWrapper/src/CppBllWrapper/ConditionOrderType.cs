namespace CppBllWrapper
{
    /// <summary>
    /// Normal condition order, or one that tracks the price (Traceked).
    /// </summary>
    public enum ConditionOrderType
    {
        Unknown,
        Normal,
        Traceked
    }
}
