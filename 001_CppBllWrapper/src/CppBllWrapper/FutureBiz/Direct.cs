namespace CppBllWrapper.FutureBiz
{
    /// <summary>
    /// Order side. UnknownDirect is the last member.
    /// </summary>
    public enum Direct
    {
        Buy,
        Sell,
        UnknownDirect
    }
}
