namespace CppBllWrapper.FutureBiz
{
    /// <summary>
    /// Whether an order opens or covers a position.
    /// </summary>
    public enum PositionType
    {
        Open,
        Cover,
        UnknownPositionType
    }
}
