namespace CppBllWrapper
{
    /// <summary>
    /// Bar timeframe. UnkownTimeType is 0, so a default value means no timeframe.
    /// </summary>
    public enum TimeType
    {
        UnkownTimeType,
        S1,
        S10,
        M1,
        M5,
        M15,
        M30,
        H1,
        H4,
        D1,
        W1,
        MON1
    }
}
