namespace SELREREX.Utility.Sound
{
    /// <summary>
    /// One sound of the sound settings: an id, its parent in the sound tree ("-1" is the root),
    /// and the wav file it plays.
    /// </summary>
    public class SoundItem
    {
        public string Title { get; set; }
        public string SoundID { get; set; }
        public string ParentID { get; set; }
        public string Path { get; set; }
    }
}
