/*
 * Opens a module inside the document container given through DocContainer. AddModuleItem turns the
 * module's class name into a Type by reflection. For the custom page entry, it first shows a
 * dialog where the user can rename the page and change its icon. If the container is an AvalonDock
 * DocumentContent, it then creates the module, sets it as the content with its title and icon, and
 * turns on the tab popup. Last, it raises LoadedEvent on the container, with marker objects as
 * Source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using SELREREX.TradePeak.ViewModels.Common;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Common;
using AvalonDock;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Properties;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// ModuleItems.xaml 的交互逻辑
    /// </summary>
    public partial class ModuleItems : BaseUserControl, IAddModuleItem
    {
        private object docContainer;
        /// <summary>
        /// 获取或设置文档容器
        /// </summary>
        public object DocContainer { get { return docContainer; } set { docContainer = value; } }

        public ModuleItems()
        {
            InitializeComponent();
            DataContext = new ModuleItemsViewModel(this);
        }

        public void AddModuleItem(ModuleItem moduleItem)
        {
            // A null item or an empty class name does nothing.
            if (moduleItem == null || string.IsNullOrEmpty(moduleItem.ModuleClass)) { return; }

            // Type.GetType returns null for a name it cannot resolve, and then nothing happens.
            Type type = Type.GetType(moduleItem.ModuleClass);
            if (null == type) { return; }

            // The custom page entry is found by comparing its title with the localized CustomPage
            // resource string.
            bool isCustomPage = moduleItem.ModuleTitle == Properties.Resources.CustomPage;

            if (type == typeof(CustomPage))
            {
                if (isCustomPage)
                {
                    AddCustomPage addCustomPage = new AddCustomPage();
                    BaseWindow window = ClientHelper.CreateBaseWindow(this, addCustomPage,true,false,true);
                   // If the user cancels the dialog (a result of false or null), the method
                   // returns before the document is touched.
                   if( window.ShowDialog()!=true) return;
                    if (!string.IsNullOrEmpty(addCustomPage.CustomPageInfo.ModuleTitle)) moduleItem.ModuleTitle = addCustomPage.CustomPageInfo.ModuleTitle;
                    if (!string.IsNullOrEmpty(addCustomPage.CustomPageInfo.ModuleImage)) moduleItem.ModuleImage = addCustomPage.CustomPageInfo.ModuleImage;
                }
            }

            // If DocContainer is anything other than a DocumentContent, no content is created,
            // even after the dialog.
            if (DocContainer is DocumentContent)
            {
                DocumentContent dContent = DocContainer as DocumentContent;
                // The type needs a public parameterless constructor, or Activator.CreateInstance
                // throws.
                object obj = Activator.CreateInstance(Type.GetType(moduleItem.ModuleClass));
                dContent.Content = obj;
                dContent.Title = moduleItem.ModuleTitle;
                // ModuleImage is a relative pack path, or the icon file the custom page dialog chose.
                dContent.Icon = new BitmapImage(new Uri(moduleItem.ModuleImage, UriKind.RelativeOrAbsolute));
                dContent.IsShowTabPopup = true;
                if (dContent.TabPopupContent is UIElement)
                {
                    (dContent.TabPopupContent as UIElement).IsEnabled = true;
                }

                // The module item is sent as the Loaded event's Source only for modules that are
                // not the custom page. The second event below is raised in every case.
                if (!isCustomPage)
                {
                    dContent.RaiseEvent(new RoutedEventArgs { RoutedEvent = FrameworkElement.LoadedEvent, Source = moduleItem });
                }
                dContent.RaiseEvent(new RoutedEventArgs { RoutedEvent = FrameworkElement.LoadedEvent, Source = Constans.DocumentContentContentChanged });
            }
        }
    }
}
