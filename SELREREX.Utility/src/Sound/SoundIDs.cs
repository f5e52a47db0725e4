namespace SELREREX.Utility.Sound
{
    /// <summary>
    /// Ids of the sounds in SoundHelper.SoundList.
    /// </summary>
    public static class SoundIDs
    {
        public const string System = "1";
        public const string Start = "101";
        public const string LoginIn = "102";
    }
}
