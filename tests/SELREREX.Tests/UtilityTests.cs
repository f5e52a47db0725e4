using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using SELREREX.Utility.Common;
using SELREREX.Utility.Sound;
using Xunit;

namespace SELREREX.Tests
{
    /// <summary>
    /// The rules of SELREREX.Utility that settings, remembered passwords and the updater rest on.
    /// </summary>
    public class UtilityTests
    {
        /// <summary>
        /// Shaped like the updater's UpdateInfo, which 003 hands to 005 on the command line.
        /// </summary>
        public class UpdateArgs
        {
            public string AppTitle { get; set; }
            public string DownloadURL { get; set; }
            public string AppStartupDirectory { get; set; }
            public bool IsAutoRestartWhenUpdated { get; set; }
        }

        static string TempFile()
        {
            return Path.Combine(Path.GetTempPath(), "selrerex-tests", Guid.NewGuid() + ".xml");
        }

        [Fact]
        public void SettingsSavedInUnicodeAreLoadedBack()
        {
            string file = TempFile();
            List<SoundItem> sounds = new List<SoundItem>(SoundHelper.SoundList);
            sounds[1].Path = @"D:\声音\开始.wav";

            Serializer.XmlSerializerToFile(sounds, file, Encoding.Unicode);
            List<SoundItem> loaded = Serializer.XmlDeserializerFromFile<List<SoundItem>>(file);

            Assert.Equal(sounds.Count, loaded.Count);
            Assert.Equal(@"D:\声音\开始.wav", loaded[1].Path);
            Assert.Equal(SoundIDs.Start, loaded[1].SoundID);
        }

        [Fact]
        public void MissingSettingsFileGivesNull()
        {
            Assert.Null(Serializer.XmlDeserializerFromFile<ObservableCollection<string>>(TempFile()));
        }

        [Fact]
        public void CompressedBase64FromTheProgramIsReadByTheUpdater()
        {
            UpdateArgs info = new UpdateArgs() { AppTitle = "综合交易平台", DownloadURL = "http://localhost/TradePeak.zip", AppStartupDirectory = @"C:\TradePeak\", IsAutoRestartWhenUpdated = false };

            string arg = Serializer.XMLSerializeAndCompressToBase64(info);
            UpdateArgs read = Serializer.XMLDeserializeAndDecompressFromBase64<UpdateArgs>(arg);

            Assert.DoesNotContain(" ", arg);
            Assert.Equal(info.AppTitle, read.AppTitle);
            Assert.Equal(info.DownloadURL, read.DownloadURL);
            Assert.Equal(info.AppStartupDirectory, read.AppStartupDirectory);
            Assert.False(read.IsAutoRestartWhenUpdated);
        }

        [Fact]
        public void RememberedPasswordIsStoredEncryptedAndReadBack()
        {
            string stored = DesEncrypt.GetEncryptPwd("pa55word");

            Assert.NotEqual("pa55word", stored);
            Assert.DoesNotContain("pa55word", stored);
            Assert.Equal("pa55word", DesEncrypt.GetDecryptPwd(stored));
            Assert.Equal(string.Empty, DesEncrypt.GetDecryptPwd(DesEncrypt.GetEncryptPwd(string.Empty)));
        }

        [Fact]
        public void BatchedUpdateRaisesOneReset()
        {
            LockableCollection<int> list = new LockableCollection<int>() { 1, 2 };
            List<NotifyCollectionChangedAction> events = new List<NotifyCollectionChangedAction>();
            list.CollectionChanged += (s, e) => events.Add(e.Action);

            list.BeginUpdate();
            list.Add(3);
            list.RemoveAt(0);
            list.Insert(0, 9);
            list.EndUpdate();
            list.Assign(new[] { 5, 6 });

            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Reset }, events.ToArray());
            Assert.Equal(new[] { 5, 6 }, list);
        }
    }
}
