/*
 * Backs the main settings window. It loads SysSettings from its XML file, or uses defaults, and
 * fills in the sound list when the file has none. It registers the settings modules, groups them
 * into module types, and selects the base-settings type. Choosing a type lists its sub-modules and
 * shows the first one. Each page is a UserControl created by reflection from the item's
 * ModuleClass. Apply pushes some settings into the running app, depending on the page in view,
 * then writes the whole model to file and to SysGlobals. OK applies and hides the window; Cancel
 * hides it without saving.
 */
using System;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Microsoft.VisualBasic.FileIO;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Properties;
using SELREREX.TradePeak.Views;
using SELREREX.Utility.Common;
using SELREREX.Utility.Sound;

namespace SELREREX.TradePeak.ViewModels.Settings
{
    public class SettingsViewModel:ViewModelCore
    {
        /// <summary>
        /// The view is stored before InitData so later hide calls have a target.
        /// </summary>
        public SettingsViewModel(IWindowView windowView)
        {
            this.SettingsView = windowView;
            InitData();
        }

        #region Private Methods
        
        /// <summary>
        /// InitSettings must come first: InitModule ends by showing a page, and SetModuleContent
        /// reads Model for the sound page.
        /// </summary>
        private void InitData()
        {
            InitSettings();
            InitModule();
        }
        
        private void InitModule()
        {
            // Every call replaces the list; ModuleTypeList is derived from exactly these items.
            ModuleList = new List<ModuleItem>();
            ModuleList.Add(ModuleItemConstant.GenericSettings);
            ModuleList.Add(ModuleItemConstant.SoundSettings);
            ModuleList.Add(ModuleItemConstant.TradeSettings);
            ModuleList.Add(ModuleItemConstant.QuoteSettings);
            ModuleList.Add(ModuleItemConstant.FacadeSettings);
            ModuleList.Add(ModuleItemConstant.PermissionSettings);
            ModuleList.Add(ModuleItemConstant.SecuritySettings);
            ModuleTypeList = CommonHelper.GetModuleTypeList(ModuleList);
            // Starts on the base-settings type, which also builds its sub-module list and shows
            // its first page.
            SelectedModuleTypeExecute(ModuleItemConstant.ModuleTypeBaseSettings);
        }

        private void InitSettings()
        {
            SysSettings sysSettings = Serializer.XmlDeserializerFromFile<SysSettings>(SystemConfig.SysSettingsFile);
            if (sysSettings == null)
            {
                sysSettings = new SysSettings();
            }
            SoundSettings soundSettings = sysSettings.SysBaseSettings.SysSoundSettings;
            // A file with a missing or empty sound list takes the list from SoundHelper, so the
            // sound page always has entries to show.
            if (soundSettings.SoundList == null || soundSettings.SoundList.Count <= 0)
            {
                soundSettings.SoundList = SoundHelper.SoundList;
            }
            Model = sysSettings;
        }

        private void SelectedModuleTypeExecute(ModuleType moduleType)
        {
            // When the value changes, the setter calls this method again; that nested call stops
            // at the setter's equality guard and builds the list and page, then this call builds
            // them a second time.
            SelectedModuleType = moduleType;
            SubModuleList = new ObservableCollection<ModuleItem>(CommonHelper.SelectedModuleItems(SelectedModuleType, ModuleList));
            if (SubModuleList.Count() > 0)
            {
                ModuleItem mi = SubModuleList.FirstOrDefault();
                SetModuleContent(mi);
            }
        }

        /// <summary>
        /// As with module types, assigning a different item re-enters this method through the
        /// setter, so the page is created by the nested call and then again here.
        /// </summary>
        private void SetModuleContent(ModuleItem mi)
        {
            if (mi != null && !string.IsNullOrEmpty(mi.ModuleClass))
            {
                SelectedSubModuleItem = mi;
                object parameter = null;
                // Only the sound page gets a constructor argument, the model's own sound settings
                // object; the others get null.
                if (SelectedSubModuleItem.ModuleTitle == Resources.SoundSettings)
                {
                    parameter = Model.SysBaseSettings.SysSoundSettings;
                }
                // Because parameter is typed object, it is passed as a one-element argument array
                // even when null, so a one-parameter constructor is used; Type.GetType must be
                // able to resolve ModuleClass by name.
                var o = Activator.CreateInstance(Type.GetType(mi.ModuleClass), parameter);
                if (o != null)
                {
                    // A created object that is not a UserControl makes ResultContent null.
                    ResultContent = o as UserControl;
                }
            }
        }

        private void OkExecute()
        {
            ApplyExecute();
            if (SettingsView != null)
            {
                SettingsView.HideWindows(ViewName.Settings);
            }
        }

        private void CancelExecute()
        {
            if (SettingsView != null)
            {
                SettingsView.HideWindows(ViewName.Settings);
            }
        }

        /// <summary>
        /// Only the settings of the page in view are pushed into the running app, but the whole
        /// model is saved.
        /// </summary>
        private void ApplyExecute()
        {
            if (Model == null) { return; }
            if (SelectedModuleType.ModuleTitle == Resources.BaseSettings)
            {
                if (SelectedSubModuleItem.ModuleTitle == Resources.GeneralSettings)
                {
                    //设置语言
                    LanguageFactory.GetCulture(CommonHelper.LanguageToString(Model.SysBaseSettings.SysGeneralSettins.SysLanguage));
                    //设置状态栏
                    Views.TradePeak tpView = System.Windows.Application.Current.MainWindow as Views.TradePeak;
                    // When the main window is not the TradePeak view, the status bar is left
                    // unchanged, but the setting is still saved.
                    if (tpView != null)
                    {
                        tpView.ViewModel.StatusBarIsVisible = Model.SysBaseSettings.SysGeneralSettins.StatusBarIsVisible;
                    }
                }
                else if (SelectedSubModuleItem.ModuleTitle == Resources.SoundSettings)
                {
                    // The page's view model holds the edited sound settings, so they are copied
                    // back into Model and into SoundHelper for immediate use.
                    if (ResultContent != null && (ResultContent.DataContext is SoundSettingsViewModel))
                    {
                        SoundSettingsViewModel ssvm = ResultContent.DataContext as SoundSettingsViewModel;
                        Model.SysBaseSettings.SysSoundSettings = ssvm.SoundSettingsModel;
                        SoundHelper.SoundList = ssvm.SoundSettingsModel.SoundList;
                    }
                }

            }
            else if (SelectedModuleType.ModuleTitle == Resources.FacadeSettings)
            {
                if (SelectedSubModuleItem.ModuleTitle == Resources.ThemeSettings)
                {
                    ThemeFactory.ChangeTheme(CommonHelper.ThemeTypeToString(Model.SysFacadeSettings.SysThemeSettings.SysThemeType));
                }
            }
            // Written as UTF-16 via Encoding.Unicode, and then published as the global settings.
            Serializer.XmlSerializerToFile(Model, SystemConfig.SysSettingsFile, System.Text.Encoding.Unicode);
            SysGlobals.GlSysSettings = Model;
        }

        #endregion
        
        #region Public Properties

        /// <summary>
        /// 设置窗体
        /// </summary>
        public IWindowView SettingsView { get; set; }
        
        /// <summary>
        /// 所有模块列表
        /// </summary>
        public List<ModuleItem> ModuleList { get; private set; }

        /// <summary>
        /// 分类模块列表
        /// </summary>
        public List<ModuleType> ModuleTypeList { get; set; }

        private SysSettings model;
        /// <summary>
        /// Model
        /// </summary>
        public SysSettings Model
        {
            get => model;
            set
            {
                model = value;
                RaisePropertyChanged("Model");
            }
        }

        private SoundSettingsViewModel soundSettingsVM;
        /// <summary>
        /// 声音设置 ViewModel
        /// </summary>
        public SoundSettingsViewModel SoundSettingsVM
        {
            get => soundSettingsVM;
            set
            {
                soundSettingsVM = value;
                RaisePropertyChanged("SoundSettingsVM");
            }
        }


        private ObservableCollection<ModuleItem> subModuleList;

        public ObservableCollection<ModuleItem> SubModuleList
        {
            get => subModuleList;
            set
            {
                subModuleList = value;
                RaisePropertyChanged("SubModuleList");
            }
        }


        /// <summary>
        /// Starts as an empty control so the content binding has something to show before the first
        /// page is created; assigning the same reference raises nothing.
        /// </summary>
        private UserControl _resultContentProperty = new UserControl();
        /// <summary>
        /// 配置内容
        /// </summary>
        public UserControl ResultContent
        {
            get => _resultContentProperty;
            set
            {
                if (_resultContentProperty == value) return;
                _resultContentProperty = value;
                this.RaisePropertyChanged("ResultContent");
            }
        }


        /// <summary>
        /// Non-null defaults let ApplyExecute read ModuleTitle before any selection happens.
        /// </summary>
        private ModuleType selectedModuleType = new ModuleType();
        /// <summary>
        /// 当前选择的模块类型
        /// </summary>
        public ModuleType SelectedModuleType
        {
            get => selectedModuleType;
            set
            {
                // This guard is what stops the re-entry from SelectedModuleTypeExecute after one
                // level.
                if (selectedModuleType == value) return;
                selectedModuleType = value;
                RaisePropertyChanged("SelectedModuleType");
                this.SelectedModuleTypeExecute(selectedModuleType);
            }
        }

        private ModuleItem selectedSubModuleItem = new ModuleItem();
        /// <summary>
        /// 当前选择的子模块
        /// </summary>
        public ModuleItem SelectedSubModuleItem
        {
            get => selectedSubModuleItem;
            set
            {
                if (selectedSubModuleItem == value) return;
                selectedSubModuleItem = value;
                RaisePropertyChanged("SelectedSubModuleItem");
                SetModuleContent(selectedSubModuleItem);
            }
        }

        #endregion
        
        #region Commands

        private RelayCommand okCmd;
        /// <summary>
        /// Commands are created on first access and reused afterwards.
        /// </summary>
        public RelayCommand OkCmd
        {
            get
            {
                if (okCmd == null)
                {
                    okCmd = new RelayCommand(() => OkExecute());
                }
                return okCmd;
            }
        }

        private RelayCommand cancelCmd;
        public RelayCommand CancelCmd
        {
            get
            {
                if (cancelCmd == null)
                {
                    cancelCmd = new RelayCommand(() => CancelExecute());
                }
                return cancelCmd;
            }
        }

        private RelayCommand applyCmd;
        /// <summary>
        /// 应用设置命令
        /// </summary>
        public RelayCommand ApplyCmd
        {
            get
            {
                if (applyCmd == null)
                {
                    applyCmd = new RelayCommand(() => ApplyExecute());
                }
                return applyCmd;
            }
        }


        #endregion
    }
}
