/*
 * Backs a page picker that lists the built-in main pages, the user's saved custom pages found on
 * disk, and a final entry for making a new custom page. LoadModules reads every file in
 * SystemConfig.CustomPagePath through DockingHelper.GetPageAttr and keeps only pages whose titles
 * are not already listed. Picking an entry hands it to the view's AddModuleItem on the UI thread.
 * Deleting an entry removes its page file and drops the cached list, so the next read rebuilds it
 * from disk.
 */
using CppBllWrapper;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.TradePeak.Views.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;

namespace SELREREX.TradePeak.ViewModels.Common
{
    ///<summary>
    /// 选择模块
    ///</summary>
    public class ModuleItemsViewModel : ViewModelCore
    {

        #region 变量
        /// <summary>
        /// The view that actually opens a chosen page; it is supplied through the constructor.
        /// </summary>
        private IAddModuleItem addModuleView;

        public IAddModuleItem AddModuleView
        {
            get { return addModuleView; }
            set { addModuleView = value; }
        }
        #endregion

        private List<ModuleItem> moduleItemList = null;

        #region 绑定属性
        /// <summary>
        /// 模块项列表
        /// </summary>
        public List<ModuleItem> ModuleItemList
        {
            get
            {
                if (moduleItemList == null)
                {
                    // Loaded lazily on first read. Setting the list to null makes the next read
                    // reload it from disk.
                    moduleItemList = this.LoadModules();
                }
                return moduleItemList;
            }
            set
            {
                moduleItemList = value;
                RaisePropertyChanged("ModuleItemList");
            }
        }

        private RelayCommand<ModuleItem> selectedCurrentModuleCmd;
        private RelayCommand<ModuleItem>deleteCurrentModuleCmd;

        #endregion

        #region 构造函数
        public ModuleItemsViewModel(IAddModuleItem addModuleView)
        {
            this.addModuleView = addModuleView;
        }
        #endregion

        #region 各种查询方法

        /// <summary>
        /// 载入所有模块
        /// </summary>
        /// <returns></returns>
        private List<ModuleItem> LoadModules()
        {
            ModuleItem module = null;
            List<ModuleItem> modules = new List<ModuleItem>();
     
            List<PageDockAttr> pageattrs = new List<PageDockAttr>();
            // Directory.EnumerateFiles throws if the configured folder does not exist. Files that
            // GetPageAttr returns null for are skipped.
            var files =Directory.EnumerateFiles(SystemConfig.CustomPagePath); 

            foreach (var file in files)
            {
                var attr = DockingHelper.GetPageAttr(file);
                if (attr!=null)
                {
                    pageattrs.Add(attr);
                } 
            }


            // Main pages go in first, so a saved page titled like a main page is hidden. Among
            // saved pages, the first one enumerated with a given title wins.
            modules.AddRange(ModuleItemConstant.MainPages); 
            foreach (var pa in pageattrs)
            {
                // Skipped because the generic custom-page entry is always added at the end.
                if (pa.PageTitle == Properties.Resources.CustomPage)
                    continue;
                bool hasthis = false;
                foreach (var mm in modules)
                {
                    if (mm.ModuleTitle == pa.PageTitle)
                        hasthis = true;
                } 
                if (!hasthis)
                {
                    module = new ModuleItem
                    {
                        IsUserCustom = true, 
                        ModuleClass = pa.PageClassName, 
                        ModuleTitle = pa.PageTitle, 
                        ModuleImage = "/SELREREX.TradePeak;component/Resources/Images/Custom.png"
                    };
                    modules.Add(module);
                }
           
            }

            #region 自定义页面模块


            // Always appended last, so it follows the main and saved pages.
            module = new ModuleItem
            {
                ModuleClass = "SELREREX.TradePeak.Views.Common.CustomPage",
                ModuleTitle = Properties.Resources.CustomPage, 
                ModuleImage = "/SELREREX.TradePeak;component/Resources/Images/Custom.png"
            };
            modules.Add(module);

            #endregion

            return modules;
        }
        #endregion

        #region 各种事件handler和drop处理程序
        /// <summary>
        /// 模块项选中时调用
        /// </summary>
        /// <param name="moduleItem"></param>
        private void SelecteModuleItem(ModuleItem moduleItem)
        {
            // BeginInvoke queues the call on the UI thread, so AddModuleItem runs after this
            // command has returned, not during it.
            Task.Run(() =>
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (moduleItem != null)
                    {
                        AddModuleView.AddModuleItem(moduleItem);
                    }
                }));
            });
           
        }
        #endregion

        #region Cmd命令方法

        #region 模块项选中
        /// <summary>
        /// 模块项选中
        /// </summary>
        /// <param name="moduleItem"></param>
        private void SelectedCurrentModuleCmdExecute(ModuleItem moduleItem)
        {
            this.SelecteModuleItem(moduleItem);
        }

        /// <summary>
        /// SelectedCurrentModuleCmd
        /// </summary>
        public RelayCommand<ModuleItem> SelectedCurrentModuleCmd
        {

            get
            {
                return this.selectedCurrentModuleCmd ?? (this.selectedCurrentModuleCmd = new RelayCommand<ModuleItem>(this.SelectedCurrentModuleCmdExecute));
            }
        }

        /// <summary>
        /// Deletes the current module CMD execute.
        /// </summary>
        /// <param name="moduleItem">The module item.</param>
        private void DeleteCurrentModuleCmdExecute(ModuleItem moduleItem)
        {
            // The file name comes from the module title, so this only finds a file whose title
            // maps to it. File.Delete does nothing when the file is absent.
            if (moduleItem == null) return;
            File.Delete(SystemConfig.GetPageDockAttrFileName(moduleItem.ModuleTitle));
            // Assigning null raises a property change. A binding that re-reads the list then gets
            // a list freshly reloaded from disk without the deleted page.
            this.ModuleItemList = null;
        }

        /// <summary>
        /// DeleteCurrentModuleCmd
        /// </summary>
        public RelayCommand<ModuleItem> DeleteCurrentModuleCmd
        {

            get
            {
                return this.deleteCurrentModuleCmd ?? (this.deleteCurrentModuleCmd = new RelayCommand<ModuleItem>(this.DeleteCurrentModuleCmdExecute));
            }
        }
        #endregion

        #endregion
    }
}
