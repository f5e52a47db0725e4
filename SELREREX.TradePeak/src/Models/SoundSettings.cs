/*
 * Keeps the sound items in a list for serialization and exposes a tree of them. SoundTree is
 * excluded from XML serialization and built by TreeHelper from the current list on every read, so
 * it reflects changes made to the list after an earlier read.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.Utility.Sound;

namespace SELREREX.TradePeak.Models
{
    public class SoundSettings
    {
        public SoundSettings()
        {
            this.SoundList = new List<SoundItem>();
        }

        [XmlIgnore]
        public TbTreeNode<SoundItem> SoundTree { get { return TreeHelper.BuildSoundItemTree(this.soundList); } }

        private List<SoundItem> soundList = new List<SoundItem>();
        public List<SoundItem> SoundList
        {
            get { return this.soundList; }
            set
            {
                this.soundList = value;
            }
        }
    }
}
