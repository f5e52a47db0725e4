/*
 * Edits the commodity settings tied to one K-line, kept in an XML file whose path SystemConfig
 * derives from kLineUid at construction. The constructor loads the file into CommoditySettings,
 * falling back to a default entity when deserialization returns null. Saving serializes the whole
 * entity back to the same file and closes the dialog. The tick entity passed in is only stored and
 * exposed.
 */
using GalaSoft.MvvmLight.CommandWpf;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Models.Settings;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels.Settings
{
    public class CommoditySettingsViewModel : ViewModelCore
    {
        private readonly IWindowView windowView;
        /// <summary>
        /// Fixed at construction, so load and save always use the same file for this K-line.
        /// </summary>
        private readonly string commoditySettingsFile;
        private TickDeepLevelEntity tickEntity;
        private CommoditySettingsEntity commoditySettings;

        public TickDeepLevelEntity TickEntity
        {
            get => tickEntity;
            // Plain set with no change notification, unlike CommoditySettings.
            set => tickEntity = value;
        }

        public CommoditySettingsEntity CommoditySettings
        {
            // Created on first read so bindings get a default entity when the file yields nothing.
            get => commoditySettings ?? (commoditySettings = new CommoditySettingsEntity());
            set
            {
                commoditySettings = value;
                RaisePropertyChanged(nameof(CommoditySettings));
            }
        }

        #region  Command

        /// <summary>
        /// 窗体内保存配置命令
        /// </summary>
        private RelayCommand<bool> saveSettingsCmd;
        public RelayCommand<bool> SaveSettingsCmd => saveSettingsCmd ?? (saveSettingsCmd = new RelayCommand<bool>(SaveSettingsCmdExecute));

        /// <summary>
        /// 关闭窗体命令
        /// </summary>
        private RelayCommand closeCmd;
        public RelayCommand CloseCmd => closeCmd ?? (closeCmd = new RelayCommand(CloseCmdExecute));

        #endregion

        public CommoditySettingsViewModel(IWindowView windowView, TickDeepLevelEntity tickEntity,string kLineUid)
        {
            this.windowView = windowView;
            this.tickEntity = tickEntity;
            commoditySettingsFile = SystemConfig.GetCommoditySettingsFile(kLineUid);
            LoadSettings();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        private void LoadSettings()
        {
            // A null result keeps the current entity, which is the lazily created default.
            CommoditySettingsEntity css = Serializer.XmlDeserializerFromFile<CommoditySettingsEntity>(commoditySettingsFile);
            if (css != null)
            {
                CommoditySettings = css;
            }
        }

        /// <summary>
        /// The file is overwritten with the whole entity, and the dialog closes with true whether
        /// isExit is true or false.
        /// </summary>
        private void SaveSettingsCmdExecute(bool isExit)
        {
            Serializer.XmlSerializerToFile(CommoditySettings, commoditySettingsFile);
            OnClosingRequest(new DialogEventArgs(true));
        }

        private void CloseCmdExecute()
        {
            OnClosingRequest(new DialogEventArgs(false));
        }
    }
}
