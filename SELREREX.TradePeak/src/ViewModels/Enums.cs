namespace SELREREX.TradePeak.ViewModels
{
    /// <summary>
    /// The linkage groups a module can join.
    /// </summary>
    public enum GroupID
    {
        GangedGroup1,
        GangedGroup2,
        GangedGroup3,
        GangedGroup4,
        GangedGroup5
    }

    /// <summary>
    /// What a GangedMsg carries.
    /// </summary>
    public enum GangedType
    {
        TradeAccount,
        CodeID,
        Code = CodeID,
        ContractProperty = CodeID,
        CommodityGanged = CodeID,
        Extra
    }

    /// <summary>
    /// Direction of a file dialog: read settings in, or write them out.
    /// </summary>
    public enum ExportType
    {
        Import,
        Export
    }
}
