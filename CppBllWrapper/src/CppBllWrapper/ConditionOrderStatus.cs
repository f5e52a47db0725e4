namespace CppBllWrapper
{
    /// <summary>
    /// State of a condition (trigger) order.
    /// </summary>
    public enum ConditionOrderStatus
    {
        Unknown,
        Activate,
        Cancelled,
        Completed,
        COS_Unknown = Unknown,
        COS_Activate = Activate,
        COS_Cancelled = Cancelled,
        COS_Completed = Completed
    }
}
