namespace SELREREX.Utility.Common
{
    /// <summary>
    /// Whether a status message shows or hides the busy indicator.
    /// </summary>
    public enum IndicatorStatus
    {
        ShowMessage,
        HideMessage
    }

    /// <summary>
    /// A message for the user, sent through the messenger: a notice (ShowMessage) or a busy
    /// status (RegisterStatusInfo).
    /// </summary>
    public class IndicatorInfo
    {
        public string Title { get; set; }
        public string StatusInfo { get; set; }
        public IndicatorStatus StatusType { get; set; }
        public bool IsShowOverlay { get; set; }
    }
}
