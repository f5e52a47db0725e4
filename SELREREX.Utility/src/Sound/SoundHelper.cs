using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Media;

namespace SELREREX.Utility.Sound
{
    /// <summary>
    /// Plays the wav file of a sound. A sound plays when it is in SoundList with a Path (a sound
    /// without one is switched off) and the file exists; a relative path is taken from the
    /// program's folder.
    /// </summary>
    public static class SoundHelper
    {
        private static List<SoundItem> soundList = new List<SoundItem>()
        {
            new SoundItem() { Title = "系统", SoundID = SoundIDs.System, ParentID = "-1" },
            new SoundItem() { Title = "启动", SoundID = SoundIDs.Start, ParentID = SoundIDs.System, Path = @"Sounds\Start.wav" },
            new SoundItem() { Title = "登录", SoundID = SoundIDs.LoginIn, ParentID = SoundIDs.System, Path = @"Sounds\LoginIn.wav" },
        };

        public static List<SoundItem> SoundList
        {
            get { return soundList; }
            set { soundList = value; }
        }

        public static void PlaySound(string soundId)
        {
            SoundItem item = SoundList.FirstOrDefault(s => s.SoundID == soundId);
            if (item != null)
            {
                PlaySoundByFile(item.Path);
            }
        }

        public static void PlaySoundByFile(string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                return;
            }
            if (!Path.IsPathRooted(file))
            {
                file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            }
            if (!File.Exists(file))
            {
                return;
            }
            using (SoundPlayer player = new SoundPlayer(file))
            {
                player.Play();
            }
        }
    }
}
