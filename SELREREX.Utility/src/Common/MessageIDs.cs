namespace SELREREX.Utility.Common
{
    /// <summary>
    /// Tokens of the messenger, one per kind of message between views and view models.
    /// </summary>
    public static class MessageIDs
    {
        public const string AddModulePane = "AddModulePane";
        public const string CustomQuote = "CustomQuote";
        public const string GangedGroup = "GangedGroup";
        public const string KeyBoardSprite = "KeyBoardSprite";
        public const string RefreshCustomQuote = "RefreshCustomQuote";
        public const string SystemToolBar = "SystemToolBar";
    }
}
