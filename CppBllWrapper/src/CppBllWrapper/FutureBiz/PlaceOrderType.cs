namespace CppBllWrapper.FutureBiz
{
    /// <summary>
    /// The order button pressed: buy to open, sell to open, or cover.
    /// </summary>
    public enum PlaceOrderType
    {
        BuyOpen,
        SellOpen,
        Cover
    }
}
