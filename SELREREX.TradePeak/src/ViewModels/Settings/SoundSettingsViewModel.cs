/*
 * Backs the sound settings screen: choosing a sound, trying it out, and keeping a persisted
 * most-recent-first history of sound file paths. The constructor loads two XML files, the history
 * list from SystemConfig.SelectedSoundFile and the sound section of the system settings, falling
 * back to SoundHelper's built-in list when no sounds were saved. Picking a node in the sound tree
 * sets CurrentSound and moves its path to the front of the history, picking a history entry
 * rewrites CurrentSound's path, and removing an entry drops it. Every change to the history is
 * written straight back to its file. The file dialog is left entirely to the view behind
 * ISoundSettings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Models;
using SELREREX.Utility.Common;
using SELREREX.Utility.Sound;
using GalaSoft.MvvmLight.Command;
using System.Windows.Forms;
using SELREREX.TradePeak.Service;

namespace SELREREX.TradePeak.ViewModels.Settings
{
    public class SoundSettingsViewModel : ViewModelCore
    {
        /// <summary>
        /// View used to open the file dialog in SelectFileExcute; the WindowView setter replaces it
        /// without raising a change notification.
        /// </summary>
        private ISoundSettings windowView;

        /// <summary>
        /// 获取或设置窗口视图
        /// </summary>
        public ISoundSettings WindowView
        {
            get { return windowView; }
            set { windowView = value ; }
        }
        /// <summary>
        /// 声音配置信息
        /// </summary>
        private SoundSettings soundSettingsModel;

        /// <summary>
        /// 获取或设置声音配置信息
        /// </summary>
        public SoundSettings SoundSettingsModel
        {
            get { return soundSettingsModel; }
            set
            {
                soundSettingsModel = value;
                RaisePropertyChanged("SoundSettingsModel");
            }
        }


        /// <summary>
        /// Null until a tree node is selected; SelectedHistoryFileExecute edits the Path of
        /// whatever object this holds.
        /// </summary>
        private SoundItem currentSound;
        /// <summary>
        /// 当前选中声音
        /// </summary>
        public SoundItem CurrentSound
        {
            get { return currentSound; }
            set
            {
                currentSound = value;
                RaisePropertyChanged("CurrentSound");
            }
        }

        /// <summary>
        /// Sound file paths with the most recently chosen first, saved to
        /// SystemConfig.SelectedSoundFile in Unicode encoding after each change.
        /// </summary>
        private ObservableCollection<String> historyFileList;

        public ObservableCollection<String> HistoryFileList
        {
            get 
            {
                // When the field is null, for example because the deserializer gave nothing back,
                // the getter makes an empty list, so the insert and remove methods can index it;
                // this replacement raises no PropertyChanged.
                if (historyFileList == null)
                {
                    historyFileList = new ObservableCollection<string>();
                }
                return historyFileList;
            }
            set 
            {
                historyFileList = value;
                RaisePropertyChanged("HistoryFileList");
            }
        }
        
        private RelayCommand<String> trySoundPlayCmd;

        public RelayCommand<string> TrySoundPlayCmd
        {
            get 
            {
                if (trySoundPlayCmd == null)
                {
                    // The command parameter is the file path to play, passed straight on to
                    // SoundHelper.PlaySoundByFile.
                    trySoundPlayCmd = new RelayCommand<string>(TrySoundPlayExecute);
                }
                return trySoundPlayCmd; 
            }
        }

        private RelayCommand<object> soundTreeSelCommand;

        /// <summary>
        /// 声音树选择事件
        /// </summary>
        public RelayCommand<object> SoundTreeSelCommand
        {
            get
            {
                if (soundTreeSelCommand == null)
                {
                    // Takes object because the tree hands over its selected node;
                    // SoundTreeSelExcute acts only on TbTreeNode<SoundItem>.
                    soundTreeSelCommand = new RelayCommand<object>(SoundTreeSelExcute);
                }
                return soundTreeSelCommand;
            }
        }


        private RelayCommand selectFileCmd;

        public RelayCommand SelectFileCmd
        {
            get 
            {
                if (selectFileCmd == null)
                {
                    selectFileCmd = new RelayCommand(SelectFileExcute);
                }
                return selectFileCmd; 
            }
        }


        private RelayCommand<String> removeFileNameCmd;

        public RelayCommand<string> RemoveFileNameCmd
        {
            get 
            {
                if (removeFileNameCmd == null)
                {
                    removeFileNameCmd = new RelayCommand<string>(RemoveFileNameExecute);
                }
                return removeFileNameCmd; 
            }
        }

        private RelayCommand<String> selectedHistoryFileCmd;

        public RelayCommand<string> SelectedHistoryFileCmd
        {
            get 
            {
                if (selectedHistoryFileCmd == null)
                {
                    selectedHistoryFileCmd = new RelayCommand<string>(SelectedHistoryFileExecute);
                }
                return selectedHistoryFileCmd; 
            }
        }
        


        /// <summary>
        /// 普通构造函数
        /// </summary>
        public SoundSettingsViewModel(ISoundSettings windowView)
        {
            this.windowView = windowView;
            // Loads persisted state during construction, so bindings see the saved history and
            // sounds on first read.
            InitData();
        }

        /// <summary>
        /// 初始化方法
        /// </summary>
        private void InitData()
        {
            HistoryFileList = Serializer.XmlDeserializerFromFile<ObservableCollection<String>>(SystemConfig.SelectedSoundFile);

            SysSettings sysSettings =   Serializer.XmlDeserializerFromFile<SysSettings>(SystemConfig.SysSettingsFile);
            // Without a readable settings file a fresh SoundSettings is used; otherwise the sound
            // section object inside the loaded settings becomes the model.
            if (sysSettings == null)
            {
                SoundSettingsModel = new SoundSettings();
            }
            else
            {
                SoundSettingsModel = sysSettings.SysBaseSettings.SysSoundSettings;
            }
            // A null or empty sound list is replaced by the list held in SoundHelper.SoundList, so
            // the tree always has entries to show.
            if (SoundSettingsModel.SoundList == null || SoundSettingsModel.SoundList.Count <= 0)
            {
                SoundSettingsModel.SoundList =SoundHelper.SoundList;
            }
        }

        /// <summary>
        /// 插入打开记录
        /// </summary>
        /// <param name="path"></param>
        private void InsertHistoryFile(String path)
        {
            // Blank and whitespace-only paths are ignored. The IsNullOrEmpty test comes first, so
            // Trim is never called on null.
            if (String.IsNullOrEmpty(path) || String.IsNullOrEmpty(path.Trim()))
            {
                return;
            }


            // Removes an existing equal path (ordinal string comparison), so a re-selected file
            // moves rather than appearing twice; only the first match is removed.
            for (int i = 0; i < HistoryFileList.Count; i++)
            {
                if (HistoryFileList[i] == path)
                {
                    HistoryFileList.Remove(path);
                    break;
                }
            }

            // Example: history [a, b, c], selecting b gives [a, c] after removal, then [b, a, c];
            // the whole list is then rewritten to file.
            HistoryFileList.Insert(0,path);
            Serializer.XmlSerializerToFile<ObservableCollection<String>>(HistoryFileList, SystemConfig.SelectedSoundFile, Encoding.Unicode);

        }

        /// <summary>
        /// 试听声音执行
        /// </summary>
        /// <param name="file"></param>
        private void TrySoundPlayExecute(String file)
        {
            SoundHelper.PlaySoundByFile(file);
        }

        /// <summary>
        /// Sound树选择事件执行体
        /// </summary>
        ///  <param name="selNode"></param>
        private void SoundTreeSelExcute(object selNode)
        {
            if (selNode != null)
            {
                TbTreeNode<SoundItem> soundFile = selNode as TbTreeNode<SoundItem>;
                if (soundFile != null)
                {
                    CurrentSound = soundFile.Item;
                    // A sound with an empty or blank Path is selected but not added to the
                    // history.
                    InsertHistoryFile(CurrentSound.Path);
                }
            }
        }

        /// <summary>
        /// 选择文件
        /// </summary>
        private void SelectFileExcute()
        {
            // The dialog and whatever is done with its result happen in the view; nothing comes
            // back to this method.
            windowView.ShowFileDialog();
        }


        /// <summary>
        /// 删除历史记录文件
        /// </summary>
        /// <param name="path"></param>
        private void RemoveFileNameExecute(String path)
        {
            if (HistoryFileList == null || String.IsNullOrEmpty(path))
            {
                return;
            }

            // Removes the first matching entry by index; the file is rewritten even when no entry
            // matched.
            for(int i=0; i < HistoryFileList.Count;i++)
            {
                if (HistoryFileList[i] == path)
                {
                    HistoryFileList.RemoveAt(i);
                    break;
                }
            }
            Serializer.XmlSerializerToFile<ObservableCollection<String>>(HistoryFileList, SystemConfig.SelectedSoundFile, Encoding.Unicode);

        }

        /// <summary>
        /// 当前选中历史文件执行体
        /// </summary>
        private void SelectedHistoryFileExecute(String selPath)
        {
            // Changes the path of the sound object currently selected, not a copy; nothing happens
            // if no sound has been selected yet.
            if (CurrentSound == null)
            {
                return;
            }
            CurrentSound.Path = selPath;
        }
    }
}
