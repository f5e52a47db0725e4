namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// The display language; CommonHelper.LanguageToString gives its culture name.
    /// </summary>
    public enum Language
    {
        Chinese,
        English
    }

    /// <summary>
    /// The user interface font.
    /// </summary>
    public enum FontFamilyName
    {
        MicrosoftYaHei,
        SimSun
    }

    /// <summary>
    /// The colour theme; CommonHelper.ThemeTypeToString gives the folder under Themes.
    /// </summary>
    public enum ThemeType
    {
        Default
    }

    /// <summary>
    /// A menu entry: a plain item, a sub-menu, or a separator.
    /// </summary>
    public enum MenuItemType
    {
        Default,
        Menu,
        Separator
    }

    /// <summary>
    /// The saved trade-mode presets.
    /// </summary>
    public enum ModeSettingIDs
    {
        Mode1,
        Mode2,
        Mode3,
        Mode4,
        Mode5,
        Mode6
    }

    /// <summary>
    /// Where an order takes its price from.
    /// </summary>
    public enum PlaceOrderPriceType
    {
        UpperLimitPrice,
        LowerLimitPrice,
        BidOnePrice,
        AskOnePrice,
        LastPrice,
        OpponentPrice,
        RestingPrice,
        AppointPrice,
        MarketPrice,
        HighPrice,
        LowPrice,
        UnknownType
    }
}
