namespace SELREREX.TradePeak.ViewModels.Settings
{
    /// <summary>
    /// The sound settings page: lets the user pick a sound file.
    /// </summary>
    public interface ISoundSettings
    {
        void ShowFileDialog();
    }
}
