namespace CppBllWrapper
{
    /// <summary>
    /// Side of a deal in the deal list: taken at the bid (inside) or at the ask (outside).
    /// </summary>
    public enum DealListType
    {
        Inside,
        Outside
    }
}
