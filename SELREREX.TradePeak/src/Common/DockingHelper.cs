/*
 * Static helpers around AvalonDock's DockingManager: they save and restore layout files, toggle
 * the active pane's header when Alt is pressed, and find panes and panels in the logical tree
 * after a layout restore. They also gather content by recursing through ResizingPanel, then Pane,
 * then ManagedContent. Page dock attributes are written as XML: the whole list to one settings
 * file, and each page that is not a main page to its own file. Readers log failures and return
 * null or an empty list instead of throwing. The only shared state is the window's Tag, which the
 * Alt setup writes so the static key handler can find its manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using AvalonDock;
using SELREREX.TradePeak.Models;
using System.Windows.Input;
using System.Windows.Controls;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility.Common;
using SELREREX.Utility.Log;

namespace SELREREX.TradePeak.Common
{
    public class DockingHelper
    {
        /// <summary>
        /// 保存工作区布局 Save  Layout File
        /// </summary>
        public static void SaveWorkspaceLayout(DockingManager dockingManager, string layoutFileName)
        {
            // Any exception from SaveLayout is passed to a new ClientException and not rethrown,
            // so callers see a normal return whether or not the file was written.
            try
            {
                // A null manager or an empty file name skips saving silently.
                if (dockingManager == null)
                    return;
                if (string.IsNullOrEmpty(layoutFileName))
                    return;
                dockingManager.SaveLayout(layoutFileName);
            }
            catch (Exception ex)
            {
                new ClientException(ex);
            }
        }
        /// <summary>
        /// 加载当前工作区布局 Load  Workspace Layout
        /// </summary>
        public static void LoadWorkspaceLayout(DockingManager dockingManager, string layoutFileName)
        {
            try
            {
                if (dockingManager == null)
                    return;
                // If the file does not exist, RestoreLayout is never called and the current layout
                // stays as it is.
                if (!File.Exists(layoutFileName))
                    return;

                dockingManager.RestoreLayout(layoutFileName);
            }
            catch (Exception ex)
            {
                new ClientException(ex);
            }
        }
        /// <summary>
        /// 优化窗口，按alt键切换停靠的头显隐状态(自动隐藏与显示) 
        /// </summary>
        public static void SwitchActivePaneHeaderVisibleWhenPressAlt(DockingManager dockingManager)
        {
            // GetWindow returns null while the manager is not yet inside a window, so calling this
            // too early attaches nothing.
            Window window = Window.GetWindow(dockingManager);
            if (window == null)
                return;
            // The static handler has no other route to the manager, so it is stored in Tag; this
            // overwrites any earlier Tag, and one window can serve only one manager.
            window.Tag = dockingManager;
            // Removing before adding keeps repeated calls from attaching the handler twice, which
            // would toggle twice per key release and leave the header unchanged.
            window.PreviewKeyUp -= new KeyEventHandler(WindowAttachKeyPressEventHandler);
            window.PreviewKeyUp += new KeyEventHandler(WindowAttachKeyPressEventHandler);
        }

        /// <summary>
        /// 窗口上按键事件
        /// </summary>
        private static void WindowAttachKeyPressEventHandler(object sender, KeyEventArgs e)
        {
            // WPF reports Alt as Key.System and puts the actual key in SystemKey, so both are
            // checked to catch LeftAlt and RightAlt.
            Key key = (e.Key == Key.System ? e.SystemKey : e.Key);
            if (key == Key.LeftAlt || key == Key.RightAlt)
            {
                // Nothing happens if Tag was later replaced by something other than a
                // DockingManager.
                if (sender is Window && (sender as Window).Tag is DockingManager)
                {
                    var dockingManager = (sender as Window).Tag as DockingManager;
                    SwitchActivePaneHeaderVisible(dockingManager);
                }
            }
        }
        /// <summary>
        /// 切换标题头的状态为“隐藏”或者“显示”
        /// </summary>
        public static void SwitchActivePaneHeaderVisible(DockingManager dockingManager)
        {
            if (dockingManager.ActiveContent == null)
                return;
            Pane pane = dockingManager.ActiveContent.ContainerPane;
            if (pane != null)
            {
                // Each call flips the state, so two Alt releases restore the original look.
                pane.ShowHeader = !pane.ShowHeader;
                // On a DockablePane the tabs follow the header, so both are hidden or shown
                // together.
                if (pane is DockablePane)
                    (pane as DockablePane).ShowTabs = pane.ShowHeader;
            }
        }

        /// <summary>
        /// 获取Parent树
        /// </summary>
        public static T GetParentByControlType<T>(FrameworkElement element)
        {
            // Returns default(T), which is null for reference types, when nothing matches; the
            // element itself is never tested, only its ancestors.
            T parent = default(T);
            if (element == null)
                return parent;

            // Walks the logical Parent chain, not the visual tree, and stops at the first parent
            // that is not a FrameworkElement.
            object treeParent = element.Parent;
            while (treeParent != null)
            {
                if (!(treeParent is FrameworkElement))
                    break;
                if (treeParent is T)
                {
                    break;
                }
                treeParent = (treeParent as FrameworkElement).Parent;
            }
            // After the loop, treeParent is either the match, null, or a non-FrameworkElement
            // parent; the cast runs only if it is a T.
            if (treeParent is T)
            {
                parent = (T)treeParent;
            }
            return parent;
        }

        /// <summary>
        /// Replaces the caller's reference with the direct child of the manager's root Panel that
        /// has the same Name, searching only that one level. The first match wins, and with no
        /// match the reference stays unchanged.
        /// </summary>
        public static void GetRestoredDockingMangerContent(DockingManager manager, ref ManagedContent managedContent)
        {
            if (manager == null || managedContent == null)
                return;
            //修改停靠中活动标题栏类型重新挂载情况

            var panel = manager.Content as Panel;
            if (panel == null)
                return;

            //寻找对应 界面
            foreach (var item in panel.Children)
            {
                if (item is ManagedContent)
                {
                    var tempDockableContent = item as ManagedContent;
                    if (tempDockableContent.Name == managedContent.Name)
                    {
                        managedContent = tempDockableContent;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 获取重新挂载以后的ResizingPanel
        /// </summary>
        public static ResizingPanel GetRestoredResizingPanelByContent(DockingManager manager, ManagedContent managedContent)
        {
            GetRestoredDockingMangerContent(manager, ref managedContent);

            object parent = null;
            ResizingPanel resizingPanel = null;
            parent = managedContent.Parent;
            // Uses the parent of the looked-up content, so the panel returned is the one in the
            // current tree.
            resizingPanel = GetGetParentResizingPanel(parent);
            return resizingPanel;
        }

        /// <summary>
        /// 找第一个聚合窗口
        /// </summary>
        public static DocumentPane GetRestoredFirstDocumentPane(DockingManager manager)
        {
            // Only direct children of the root Panel are checked, so a DocumentPane nested inside
            // a ResizingPanel is not found and null is returned.
            DocumentPane tempdocumentPane = null;
            if (manager == null)
                return tempdocumentPane;
            var panel = manager.Content as Panel;
            if (panel == null)
                return tempdocumentPane;

            foreach (var item in panel.Children)
            {
                if (item is DocumentPane)
                {
                    tempdocumentPane = item as DocumentPane;
                    break;
                }
            }
            return tempdocumentPane;
        }

        /// <summary>
        /// 获取resizingpanel
        /// </summary>
        public static ResizingPanel GetGetParentResizingPanel(object tempParent)
        {
            // Climbs only through DockablePane and DocumentPane parents; any other parent type
            // ends the search with null. For example, content → DockablePane → ResizingPanel
            // returns that ResizingPanel.
            ResizingPanel resizingPanel = null;
            while (tempParent != null)
            {
                if (tempParent is ResizingPanel)
                {
                    resizingPanel = tempParent as ResizingPanel;
                    break;
                }
                if (tempParent is DockablePane)
                {
                    tempParent = (tempParent as DockablePane).Parent;
                }
                else if (tempParent is DocumentPane)
                {
                    tempParent = (tempParent as DocumentPane).Parent;
                }
                else
                {
                    tempParent = null;
                }
            }
            return resizingPanel;
        }
        /// <summary>
        /// 根据当前用户控件找到当前容器 Find Page Container
        /// </summary>
        public static DockingManager FindCurrentPageDockingManager(ManagedContent managedContent)
        {
            if (managedContent == null)
                return null;
            return ControlHelper.GetLogicalChildContained<DockingManager>(managedContent);
        }

        public static void RestoreTabDocumentContentLayout(ManagedContent pageDocumentContent)
        {
            if (pageDocumentContent == null)
                return;
            // The layout file is chosen by the page's Title, so two pages with the same title
            // share one file.
            string pageLayoutFile = SystemConfig.GetCurrentPageLayoutFile(pageDocumentContent.Title);
            DockingManager tempDockingManager = DockingHelper.FindCurrentPageDockingManager(pageDocumentContent);
            if (tempDockingManager == null)
                return;
            //下面代码是让面板停靠中的标签以后活动的文档界面不正确，导致只有白卡。
            tempDockingManager.RaiseEvent(new RoutedEventArgs(DockingManager.LoadedEvent));
            // Loaded is raised before the restore; when the layout file is missing, the Loaded
            // event is the only effect.
            DockingHelper.LoadWorkspaceLayout(tempDockingManager, pageLayoutFile);
        }
        /// <summary>
        /// 激活第一个文档
        /// </summary>
        public static void ActivateFirstDocument(DockingManager dockingManager)
        {
            // Only the first document is activated; with no documents nothing happens.
            foreach (var document in dockingManager.Documents)
            {
                document.Activate();
                break;
            }
        }

        public static void SavePageAttrs(List<PageDockAttr> pageDockAttrs)
        {
            try
            {
                // The full list goes to the system layout file first. An exception at any step is
                // logged and skips the remaining per-page files.
                Serializer.XmlSerializerToFile(pageDockAttrs, SystemConfig.SysLayoutSettingFile);
                foreach (var pageAttr in pageDockAttrs)
                {
                    //只保存用户定制页面属性
                    if (!DockingHelper.CheckIsUserCustom(pageAttr.PageTitle))
                        continue;
                    // Each custom page's file is named from its PageTitle, so duplicate titles
                    // overwrite one another and the last one wins.
                    Serializer.XmlSerializerToFile(pageAttr, SystemConfig.GetPageDockAttrFileName(pageAttr.PageTitle));

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }

        public static bool CheckIsUserCustom(string pageTitle)
        {
            // Matching uses exact string equality against each main page's ModuleTitle; a title
            // that matches none is treated as custom.
            bool isCustom = true;
            //主页面不保存停靠信息
            foreach (var mainPage in ModuleItemConstant.MainPages)
            {
                if (pageTitle == mainPage.ModuleTitle)
                {
                    isCustom = false;
                    break;
                }
            }
            return isCustom;
        }
        //来源于用户自定义
        public static List<PageDockAttr> GetLastPageAttrs()
        {
            List<PageDockAttr> pageDockAttrs = null;
            try
            {
                // A missing or unreadable file is logged and yields an empty list, so callers
                // never receive null.
                pageDockAttrs = Serializer.XmlDeserializerFromFile<List<PageDockAttr>>(SystemConfig.SysLayoutSettingFile);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }

            if (pageDockAttrs == null)
                pageDockAttrs = new List<PageDockAttr>();
            return pageDockAttrs;
        }
        //来源于用户自定义
        public static List<PageDockAttr> GetPageAttrs()
        {
            List<PageDockAttr> pageDockAttrs = new List<PageDockAttr>();
            // Every file in the custom page directory is tried; files that fail to deserialize are
            // skipped because GetPageAttr returns null for them.
            IEnumerable<string> pageAttrFiles = Directory.EnumerateFiles(SystemConfig.CustomPagePath);
            foreach (var file in pageAttrFiles)
            {
                var pageAttr = GetPageAttr(file);
                if (pageAttr != null)
                    pageDockAttrs.Add(pageAttr);
            }
            return pageDockAttrs;
        }

        public static PageDockAttr GetPageAttr(string pageAttFile)
        {
            PageDockAttr pageDockAttr = null;
            try
            {
                pageDockAttr = Serializer.XmlDeserializerFromFile<PageDockAttr>(pageAttFile);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return pageDockAttr;
        }
        /// <summary>
        /// 获取停靠的模块信息
        /// </summary>
        public static void GetDockContentModuleItems(List<ModuleItem> moduleItems, DockingManager pageDockingManager)
        {
            // Only a ResizingPanel or Pane root is walked; any other root content adds nothing.
            // The overloads recurse depth-first in child order.
            if (pageDockingManager.Content is ResizingPanel)
            {
                GetDockContentModuleItems(moduleItems, pageDockingManager.Content as ResizingPanel);
            }
            else if (pageDockingManager.Content is Pane)
            {
                GetDockContentModuleItems(moduleItems, pageDockingManager.Content as Pane);
            }
        }
        /// <summary>
        /// 获取ResizingPanel子项窗口信息
        /// </summary>
        public static void GetDockContentModuleItems(List<ModuleItem> moduleItems, ResizingPanel resizingPanel)
        {
            // Children that are neither Pane nor ResizingPanel are ignored, along with anything
            // beneath them.
            foreach (UIElement element in resizingPanel.Children)
            {
                if (element is Pane)
                    GetDockContentModuleItems(moduleItems, element as Pane);
                else if (element is ResizingPanel)
                    GetDockContentModuleItems(moduleItems, element as ResizingPanel);
            }
        }
        /// <summary>
        /// 获取Pane子项窗口信息
        /// </summary>
        public static void GetDockContentModuleItems(List<ModuleItem> moduleItems, Pane pane)
        {
            // The foreach casts each item to ManagedContent, so any other item type throws
            // InvalidCastException.
            foreach (ManagedContent dockableContent in pane.Items)
            {
                GetDockContentModuleItems(moduleItems, dockableContent);
            }

        }
        /// <summary>
        /// 获取子项窗口信息
        /// </summary>
        public static void GetDockContentModuleItems(List<ModuleItem> moduleItems, ManagedContent content)
        {
            // Only content hosting a BaseUserControl contributes. An empty ModuleTitle is filled
            // from the control's Title before the item is added, and a null ModuleItemInfo is
            // still added as a null entry.
            if (content.Content is SELREREX.TradePeak.Views.Common.BaseUserControl)
            {
                var userControl = content.Content as SELREREX.TradePeak.Views.Common.BaseUserControl;
                if (userControl.ModuleItemInfo != null && string.IsNullOrEmpty(userControl.ModuleItemInfo.ModuleTitle))
                    userControl.ModuleItemInfo.ModuleTitle = userControl.Title;
                moduleItems.Add(userControl.ModuleItemInfo);
            }
        }


        /// <summary>
        /// 获取所有ManagedContent CONTENT
        /// </summary>
        public static void GetAllManagedContent(DockingManager dockingManager, ref List<ManagedContent> mcList)
        {
            // Docked contents from the layout tree come first, then hidden dockable contents, then
            // the items of each floating window's pane.
            if (dockingManager.Content is ResizingPanel)
            {
                GetAllManagedContent(dockingManager.Content as ResizingPanel, ref mcList);
            }
            else if (dockingManager.Content is Pane)
            {
                GetAllManagedContent(dockingManager.Content as Pane, ref mcList);
            }

            // Despite the variable name, the filter selects contents whose State is Hidden.
            DockableContent[] floattingContents =
                dockingManager.DockableContents.Where(c => (c as DockableContent).State == DockableContentState.Hidden).ToArray();
            foreach (DockableContent docContent in floattingContents)
            {
                mcList.Add(docContent as ManagedContent);
            }

            //取浮动窗体Pane中的内容
            foreach (var flotWindow in dockingManager.FloatingWindows)
            {
                var dockablePane = flotWindow.Content as DockablePane;
                foreach (var item in dockablePane.Items)
                {
                    // Here, items that are not ManagedContent are skipped rather than cast.
                    var managedContent = item as ManagedContent;
                    if (managedContent != null)
                        mcList.Add(managedContent);
                }
            }
        }
        /// <summary>
        /// 获取ResizingPanel子项窗口信息
        /// </summary>
        public static void GetAllManagedContent(ResizingPanel resizingPanel, ref List<ManagedContent> mcList)
        {
            foreach (UIElement element in resizingPanel.Children)
            {
                if (element is Pane)
                    GetAllManagedContent(element as Pane, ref mcList);
                else if (element is ResizingPanel)
                    GetAllManagedContent(element as ResizingPanel, ref mcList);
            }
        }
        /// <summary>
        /// 获取Pane子项窗口信息
        /// </summary>
        public static void GetAllManagedContent(Pane pane, ref List<ManagedContent> mcList)
        {
            // Items are appended in pane order, after whatever the list already holds.
            foreach (ManagedContent managedContent in pane.Items)
            {
                mcList.Add(managedContent);
            }
        }
    }
}
