using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using AvalonDock;
using CppBllWrapper;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;
using SELREREX.Utility.Log;

namespace SELREREX.TradePeak.Common
{
    /// <summary>
    /// Helpers shared by the views and view models: settings names, module and page names, and the
    /// user's custom quote lists.
    /// </summary>
    public class CommonHelper
    {
        /// <summary>
        /// ID of the custom quote list every user has; it cannot be deleted.
        /// </summary>
        public static readonly Guid DefaultCustomQuoteID = Guid.Empty;

        /// <summary>
        /// 版本信息
        /// </summary>
        public static string VersionInfo
        {
            get
            {
                Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(CommonHelper).Assembly;
                return string.Format("V{0}", assembly.GetName().Version);
            }
        }

        /// <summary>
        /// Culture name of the language, for LanguageFactory.GetCulture.
        /// </summary>
        public static string LanguageToString(Language language)
        {
            switch (language)
            {
                case Language.English:
                    return "en-US";
                default:
                    return "zh-CN";
            }
        }

        /// <summary>
        /// Folder (and file) name of the theme under Themes, for ThemeFactory.ChangeTheme.
        /// </summary>
        public static string ThemeTypeToString(ThemeType themeType)
        {
            return themeType.ToString();
        }

        /// <summary>
        /// A zero number shows as an empty cell; anything else is returned as it is.
        /// </summary>
        public static object NumericToEmptyString(object value)
        {
            if (value == null)
                return string.Empty;
            double number;
            if (double.TryParse(string.Format("{0}", value), out number) && number == 0)
                return string.Empty;
            return value;
        }

        /// <summary>
        /// 周期描述
        /// </summary>
        public static string GetTimeTypeDescription(TimeType timeType)
        {
            switch (timeType)
            {
                case TimeType.TICK: return "分笔";
                case TimeType.S1: return "1秒";
                case TimeType.S10: return "10秒";
                case TimeType.M1: return "1分钟";
                case TimeType.M5: return "5分钟";
                case TimeType.M15: return "15分钟";
                case TimeType.M30: return "30分钟";
                case TimeType.H1: return "60分钟";
                case TimeType.H4: return "240分钟";
                case TimeType.D1: return "日线";
                case TimeType.W1: return "周线";
                case TimeType.MON1: return "月线";
                default: return string.Empty;
            }
        }

        #region 模块

        /// <summary>
        /// The module groups of the items, in order of first appearance.
        /// </summary>
        public static List<ModuleType> GetModuleTypeList(List<ModuleItem> moduleItems)
        {
            List<ModuleType> result = new List<ModuleType>();
            foreach (ModuleItem item in moduleItems)
            {
                if (item == null || item.ModuleType == null)
                    continue;
                if (!result.Any(t => t.ModuleTitle == item.ModuleType.ModuleTitle))
                    result.Add(item.ModuleType);
            }
            return result;
        }

        /// <summary>
        /// The items of one module group; all items when no group is given.
        /// </summary>
        public static List<ModuleItem> SelectedModuleItems(ModuleType moduleType, List<ModuleItem> moduleItems)
        {
            if (moduleType == null)
                return moduleItems.ToList();
            return moduleItems.Where(item => item != null && item.ModuleType != null && item.ModuleType.ModuleTitle == moduleType.ModuleTitle).ToList();
        }

        /// <summary>
        /// A name for the module's content made of its class and parameters (plus extra), such as
        /// "KlineShareUc_IF1509_CFFEX_True". The same module gets the same name in every session,
        /// so it names layout and column files, and it is a valid element name.
        /// </summary>
        public static string GenericModuleContentName(ModuleItem moduleItem, string extra = "")
        {
            StringBuilder name = new StringBuilder();
            if (moduleItem != null && !string.IsNullOrEmpty(moduleItem.ModuleClass))
            {
                name.Append(moduleItem.ModuleClass.Substring(moduleItem.ModuleClass.LastIndexOf('.') + 1));
                if (moduleItem.Parameters != null)
                {
                    foreach (object parameter in moduleItem.Parameters)
                    {
                        name.Append('_');
                        if (parameter is CodeID)
                            name.AppendFormat("{0}_{1}", ((CodeID)parameter).code, ((CodeID)parameter).exch);
                        else
                            name.Append(parameter);
                    }
                }
            }
            else
            {
                name.Append("Module");
            }
            name.Append(extra);

            for (int i = 0; i < name.Length; i++)
            {
                if (!char.IsLetterOrDigit(name[i]))
                    name[i] = '_';
            }
            if (char.IsDigit(name[0]))
                name.Insert(0, '_');
            return name.ToString();
        }

        /// <summary>
        /// GenericModuleContentName made unique among the contents of the docking manager by a
        /// number suffix. The name is kept in the item (ModuleControlName), so the saved module
        /// gets the same name, and its saved layout, next time.
        /// </summary>
        public static string GenericModuleUniqueControlName(DockingManager dockingManager, ModuleItem moduleItem, string extra)
        {
            string baseName = GenericModuleContentName(moduleItem, extra);
            string name = baseName;
            if (dockingManager != null)
            {
                List<ManagedContent> contents = GetManagedContents(dockingManager);
                int number = 1;
                while (contents.Any(c => c != null && c.Name == name))
                {
                    name = string.Format("{0}_{1}", baseName, number++);
                }
            }
            if (moduleItem != null)
                moduleItem.ModuleControlName = name;
            return name;
        }

        /// <summary>
        /// The saved modules of a page that the page does not already hold (a page's own modules
        /// come with it, so they are not added twice).
        /// </summary>
        public static List<ModuleItem> GetNewModuleItems(DocumentContent doc, List<ModuleItem> moduleItems)
        {
            List<ModuleItem> existing = new List<ModuleItem>();
            DockingManager pageDockingManager = DockingHelper.FindCurrentPageDockingManager(doc);
            foreach (ManagedContent content in GetManagedContents(pageDockingManager))
            {
                DockingHelper.GetDockContentModuleItems(existing, content);
            }

            List<ModuleItem> result = new List<ModuleItem>();
            if (moduleItems == null)
                return result;
            foreach (ModuleItem item in moduleItems)
            {
                if (item == null || string.IsNullOrEmpty(item.ModuleClass))
                    continue;
                string name = GenericModuleContentName(item);
                if (existing.Any(e => e != null && e.ModuleClass == item.ModuleClass && GenericModuleContentName(e) == name))
                    continue;
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// What SaveLayout keeps of each page (tab) of the workspace: its class, place, title and
        /// the modules docked in it.
        /// </summary>
        public static List<PageDockAttr> GetPageDockAttrs(DockingManager dockingManager)
        {
            List<PageDockAttr> pageDockAttrs = new List<PageDockAttr>();
            int pageIndex = 0;
            foreach (DocumentContent doc in dockingManager.Documents)
            {
                if (doc.Content == null)
                    continue;
                PageDockAttr pageDockAttr = new PageDockAttr
                {
                    PageClassName = doc.Content.GetType().FullName,
                    PageIndex = pageIndex++,
                    PageTitle = doc.Title,
                    IsCloseable = doc.IsCloseable
                };
                foreach (ManagedContent content in GetManagedContents(DockingHelper.FindCurrentPageDockingManager(doc)))
                {
                    DockingHelper.GetDockContentModuleItems(pageDockAttr.ModuleItems, content);
                }
                pageDockAttr.ModuleItems.RemoveAll(item => item == null);
                pageDockAttrs.Add(pageDockAttr);
            }
            return pageDockAttrs;
        }

        /// <summary>
        /// The contents docked in a page (an empty list when there is no page or it cannot be
        /// walked).
        /// </summary>
        private static List<ManagedContent> GetManagedContents(DockingManager dockingManager)
        {
            List<ManagedContent> contents = new List<ManagedContent>();
            if (dockingManager == null)
                return contents;
            try
            {
                DockingHelper.GetAllManagedContent(dockingManager, ref contents);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return contents;
        }

        #endregion

        #region 自选行情

        /// <summary>
        /// Loads the user's custom quote lists into SysGlobals.CustomQuoteList; the default list is
        /// created when missing.
        /// </summary>
        public static void LoadCustomQuote()
        {
            List<CustomQuoteItem> customQuotes = null;
            try
            {
                customQuotes = Serializer.XmlDeserializerFromFile<List<CustomQuoteItem>>(SystemConfig.CustomQuoteFile);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            if (customQuotes == null)
            {
                customQuotes = new List<CustomQuoteItem>();
            }
            if (!customQuotes.Any(item => item.ID == DefaultCustomQuoteID.ToString()))
            {
                customQuotes.Insert(0, new CustomQuoteItem { ID = DefaultCustomQuoteID.ToString(), Title = "自选行情" });
            }
            SysGlobals.CustomQuoteList = customQuotes;
        }

        /// <summary>
        /// Adds the contracts to the custom quote list with this ID (those already in it are
        /// skipped), saves the lists and tells the custom quote boards to reload.
        /// </summary>
        public static void AddToCustomQuoteGroup(string customQuoteId, List<CodeID> codeIds)
        {
            if (SysGlobals.CustomQuoteList == null || codeIds == null)
                return;
            CustomQuoteItem customQuote = SysGlobals.CustomQuoteList.FirstOrDefault(item => item.ID == customQuoteId);
            if (customQuote == null)
                return;
            if (customQuote.CodeList == null)
                customQuote.CodeList = new List<ContractPropertyEntity>();

            CodeID lastCodeId = new CodeID();
            foreach (CodeID codeId in codeIds)
            {
                if (customQuote.CodeList.Any(cpe => cpe.ContractProperty.codeId.code == codeId.code))
                    continue;
                ContractPropertyEntity entity = DataManager.Instance.DataCenter.ContractPropertyData.GetContractPropertyEntity(codeId.code);
                if (entity == null)
                    continue;
                customQuote.CodeList.Add(entity.Clone() as ContractPropertyEntity);
                lastCodeId = codeId;
            }

            try
            {
                Serializer.XmlSerializerToFile<List<CustomQuoteItem>>(SysGlobals.CustomQuoteList, SystemConfig.CustomQuoteFile, Encoding.Unicode);
            }
            catch (Exception ex)
            {
                ClientMessage.ShowMessage(string.Format("添加自选行情失败:{0}", ex.Message));
            }
            Messenger.Default.Send<CodeID>(lastCodeId, MessageIDs.CustomQuote);
        }

        /// <summary>
        /// Clears the row marks (IsTag, IsChecked) left on the contracts of the custom quote lists
        /// and saves the lists without them; run at exit.
        /// </summary>
        public static void ClearDirtyContractProperty()
        {
            if (SysGlobals.CustomQuoteList == null || SysGlobals.CurrentUser == null)
                return;
            foreach (CustomQuoteItem customQuote in SysGlobals.CustomQuoteList)
            {
                if (customQuote.CodeList == null)
                    continue;
                foreach (ContractPropertyEntity entity in customQuote.CodeList)
                {
                    entity.IsTag = false;
                    entity.IsChecked = false;
                }
            }
            Serializer.XmlSerializerToFile<List<CustomQuoteItem>>(SysGlobals.CustomQuoteList, SystemConfig.CustomQuoteFile, Encoding.Unicode);
        }

        #endregion
    }
}
