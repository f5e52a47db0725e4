/*
 * Builds the folder and file paths the client reads and writes by joining appSettings values such
 * as ConfigPath, SettingsPath, AccountPath and LayoutPath with the current user's name. It also
 * reads and updates appSettings values in the executable's config file. Most path properties are
 * built once and then kept in a static field, so those that include
 * SysGlobals.CurrentUser.UserName keep the name that was current at their first read. Every layout
 * path goes through LayoutFilePath, which creates its folder if it is missing. Reading any of
 * these properties can therefore create folders on disk.
 */
namespace SELREREX.TradePeak.Common
{
    using System;
    using System.Configuration;
    using System.IO;
    using SELREREX.TradePeak.Service;
    using SELREREX.Utility.Log;

    public class SystemConfig
    {

        #region 静态方法
        private static string tradeAccPwdFile;
        private static string bankInfoFile;
        private static string tbUserPwdFile;
        private static string selectedSoundFile;
        private static string tradeUserPwdFile;
        private static string sysSettingsFile;
        private static string customQuoteFile;
        private static string tbUserSettingsFile;
        private static string sysLayoutSettingFile;
        private static string layoutFilePath;
        static SystemConfig()
        {

        }

        public static string GetSettingsPath()
        {
            // Unlike the properties below, which join ConfigPath and SettingsPath with a plain
            // backslash, this resolves SettingsPath against the application base directory;
            // Path.Combine throws ArgumentNullException if the key is absent.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GetAppSetting("SettingsPath"));
        }

        public static string GetAppSetting(string sKey)
        {
            return ConfigurationManager.AppSettings[sKey];
        }

        public static int GetAppSettingInt(string sKey)
        {
            int ret = 0;
            // TryParse sets ret to 0 on failure, so a missing or non-numeric value yields 0.
            int.TryParse(ConfigurationManager.AppSettings[sKey], out ret);
            return ret;
        }
        /// <summary>
        /// 修改应用程序配置
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="sValue"></param>
        public static void UpdateAppSetting(string sKey, string sValue)
        {
            try
            {
                // Edits the config file on disk rather than the in-memory AppSettings collection.
                Configuration fileConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Only an existing key can be changed: for an absent key the indexer gives null,
                // the resulting exception is caught below and nothing is added or saved.
                fileConfig.AppSettings.Settings[sKey].Value = sValue;//修改单个配置项
                fileConfig.Save();
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("修改配置发生异常:{0}",ex.ToString()));
            }
            
        }

        /// <summary>
        /// 交易账号密码文件
        /// </summary>
        public static string TradeAccPwdFile
        {
            get
            {
                // The null-or-empty test is the cache check: the built string always contains
                // separators, so the path is computed once and reused afterwards.
                if (string.IsNullOrEmpty(tradeAccPwdFile))
                {
                    tradeAccPwdFile = string.Format("{0}\\{1}\\{2}", GetAppSetting("AccountPath"), SysGlobals.CurrentUser.UserName, GetAppSetting("TradeAccPwdFile"));
                }
                return tradeAccPwdFile;
            }
        }

        /// <summary>
        /// 银行信息文件
        /// </summary>
        public static string BankInfoFile
        {
            get
            {
                if (string.IsNullOrEmpty(bankInfoFile))
                {
                    bankInfoFile = string.Format("{0}\\{1}\\{2}", GetAppSetting("AccountPath"), SysGlobals.CurrentUser.UserName, GetAppSetting("BankInfoFile"));
                }
                return bankInfoFile;
            }
        }
        
        /// <summary>
        /// 行情密码文件
        /// </summary>
        public static string TBUserPwdFile
        {
            get
            {
                if (string.IsNullOrEmpty(tbUserPwdFile))
                {
                    // Has no user segment, so this file is shared by all users: ConfigPath "Cfg",
                    // SettingsPath "Set" and file "p.dat" give "Cfg\Set\p.dat".
                    tbUserPwdFile = string.Format("{0}\\{1}\\{2}", GetAppSetting("ConfigPath"), GetAppSetting("SettingsPath"), GetAppSetting("TBUserPwdFile"));
                }
                return tbUserPwdFile;
            }
        }
        /// <summary>
        /// 选中声音的文件
        /// </summary>
        public static string SelectedSoundFile
        {
            get
            {
                if (string.IsNullOrEmpty(selectedSoundFile))
                {
                    selectedSoundFile = string.Format("{0}\\{1}\\{2}", GetAppSetting("ConfigPath"), GetAppSetting("SettingsPath"), GetAppSetting("SelectedSoundFile"));
                }
                return selectedSoundFile;
            }
        }
        /// <summary>
        /// 交易用户密码文件
        /// </summary>
        public static string TradeUserPwdFile
        {
            get
            {
                if (string.IsNullOrEmpty(tradeUserPwdFile))
                {
                    tradeUserPwdFile = string.Format("{0}\\{1}\\{2}", GetAppSetting("ConfigPath"), GetAppSetting("SettingsPath"), GetAppSetting("TradeUserPwdFile"));
                }
                return tradeUserPwdFile;
            }
        }

        /// <summary>
        /// 系统用户配置文件
        /// </summary>
        public static string SysSettingsFile
        {
            get
            {
                if(string.IsNullOrEmpty(sysSettingsFile))
                {
                    sysSettingsFile = string.Format("{0}\\{1}\\{2}", GetAppSetting("ConfigPath"), GetAppSetting("SettingsPath"), GetAppSetting("SysSettingsFile"));
                }
                return sysSettingsFile;
            }
        }

        /// <summary>
        /// 自选行情配置文件
        /// </summary>
        public static string CustomQuoteFile
        {
            get
            {
                if (string.IsNullOrEmpty(customQuoteFile))
                {
                    // The user name sits between the settings folder and the file name, giving
                    // ConfigPath\SettingsPath\UserName\file.
                    customQuoteFile = string.Format("{0}\\{1}\\{2}\\{3}", GetAppSetting("ConfigPath"), GetAppSetting("SettingsPath"),SysGlobals.CurrentUser.UserName,GetAppSetting("CustomQuoteFile"));
                }
                return customQuoteFile;
            }
        }
        /// <summary>
        /// 商品设置配置文件
        /// </summary>
        public static string GetCommoditySettingsFile(string klineUid)
        {
            return string.Format("{0}\\{1}\\{2}{3}", TBUserSettingsFile, "CommoditySetting", klineUid, GetAppSetting("CommoditySettings"));
        }

        /// <summary>
        /// 用户Settings配置文件
        /// </summary>
        public static string TBUserSettingsFile
        {
            get
            {
                if (string.IsNullOrEmpty(tbUserSettingsFile))
                {
                    // This is a folder path, not a file, and it is the base used by
                    // GetCommoditySettingsFile.
                    tbUserSettingsFile = string.Format("{0}\\{1}\\{2}", GetAppSetting("ConfigPath"), GetAppSetting("SettingsPath"), SysGlobals.CurrentUser.UserName);
                }
                return tbUserSettingsFile;
            }
            set
            {
                // Assigning null or an empty string makes the next read rebuild the path from
                // appSettings and the current user.
                tbUserSettingsFile = value;
            }
        }

        /// <summary>
        /// 系统Layout配置文件
        /// </summary>
        public static string SysLayoutSettingFile
        {
            get
            {
                if (string.IsNullOrEmpty(sysLayoutSettingFile))
                {
                    // Cached after the first read, unlike DefaultLayoutPath and
                    // MainLayoutFileName, which are rebuilt on every read.
                    sysLayoutSettingFile = string.Format(@"{0}\{1}", LayoutFilePath , "SysLayout.XML");
                }
                return sysLayoutSettingFile;
            }
        }
        public static string DefaultLayoutPath
        {
            get
            {
                return string.Format(@"{0}\{1}", LayoutFilePath, "Default");
            }
        }

        /// <summary>
        /// 主Layout文件
        /// </summary>
        public static string MainLayoutFileName
        {
            get
            {
                // Uses Path.Combine, while the neighbouring layout paths join with a literal
                // backslash.
                return Path.Combine(LayoutFilePath, "TradePeak.DAT");
            }
        }

        #region Layout相关
        /// <summary>
        /// 当前页Layout文件
        /// </summary>
        public static string GetCurrentPageLayoutFile(string pageName)
        {
            //示例格式：TbPage_KlineUID_MajorRanking
            return string.Format(@"{0}\{1}.DAT", LayoutFilePath, pageName);
        }

        public static string UserLayoutFilePath
        {
            get
            {
                // Not cached, so this follows the current user on each read, unlike the user paths
                // cached above.
                return string.Format("{0}\\{1}",LayoutFilePath,SysGlobals.CurrentUser.UserName);
            }
        }
        /// <summary>
        /// Layout配置文件所在路径
        /// </summary>
        public static string LayoutFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(layoutFilePath))
                {
                    // Only the string is cached; the folder check below still runs on every read.
                    layoutFilePath = string.Format("{0}\\{1}", GetAppSetting("ConfigPath"), GetAppSetting("LayoutPath"));
                }

                // The folder is recreated if it was deleted after the first read. Failures of
                // CreateDirectory are not caught here and reach the caller.
                if (!Directory.Exists(layoutFilePath))
                {
                    Directory.CreateDirectory(layoutFilePath);
                }
                return layoutFilePath;
            }
        }
        /// <summary>
        /// 当前用户定制界面所在路径
        /// </summary>
        public static string CustomPagePath
        {
            get
            {
                string excuterPath = string.Format(@"{0}\{1}", LayoutFilePath, "CustomPage");
                // The built string always contains "CustomPage", so only the existence test
                // decides whether the folder is created.
                if (!string.IsNullOrEmpty(excuterPath) && !Directory.Exists(excuterPath))
                {
                    try
                    {
                        Directory.CreateDirectory(excuterPath);
                    }
                    catch (Exception innerException)
                    {
                        // A failed create is only logged and the path is still returned, so later
                        // file access there may fail.
                        Logger.Error(innerException.ToString());
                    }
                }
                return excuterPath;

            }
        }

        /// <summary>
        /// 获取指定界面的位置及浮动方式描述文件
        /// </summary>
        /// <param name="pageTitle"></param>
        /// <returns></returns>
        public static string GetPageDockAttrFileName(string pageTitle)
        {
            // pageTitle becomes the file name with ".XML" appended. Reading CustomPagePath here
            // creates the CustomPage folder if it is missing.
            return string.Format(@"{0}\{1}.XML", CustomPagePath, pageTitle);
        }
        #endregion
        #endregion

    }
}
