namespace SELREREX.TradePeak.Panels
{
    /// <summary>
    /// One notice in the taskbar notifier: its title and its text.
    /// </summary>
    public class NotifyObject
    {
        public NotifyObject(string message, string title)
        {
            Message = message;
            Title = title;
        }

        public string Message { get; set; }

        public string Title { get; set; }
    }
}
