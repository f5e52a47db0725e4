namespace CppBllWrapper
{
    /// <summary>
    /// How a position is adjusted: add to it, reduce it, or bring it to a lever.
    /// </summary>
    public enum AdjustModelType
    {
        Add,
        Reduce,
        Lever
    }
}
