namespace SELREREX.TradePeak.Models.Settings
{
    /// <summary>
    /// The family of a chart period.
    /// </summary>
    public enum TimeBigType
    {
        Second,
        Minute,
        Day,
        Week,
        Month,
        Year
    }

    /// <summary>
    /// Periods under a minute: one tick, ten seconds, or N seconds.
    /// </summary>
    public enum SecondType
    {
        T1,
        S10,
        SN
    }

    /// <summary>
    /// Minute periods; MN is N minutes.
    /// </summary>
    public enum MinuteType
    {
        M1,
        M5,
        M15,
        M30,
        M60,
        M240,
        MN
    }

    /// <summary>
    /// How much chart history to load: the last N bars, since N days/weeks/..., or a date range.
    /// </summary>
    public enum RangeType
    {
        SampleNum,
        SinceN,
        DateTime
    }
}
