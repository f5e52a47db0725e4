/*
 * Describes one menu entry for data binding: its text, content, command, parameter and check
 * state, plus derived values that tell the view what to show and which kind of entry to render.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Models
{
   public class MenuItemEntity
    {
        public string Text { get; set; }

        /// <summary>
        /// The Visibility values are computed on each read, and the class raises no change
        /// notification, so later changes to Text or Content do not reach a bound view.
        /// </summary>
        public Visibility ShowHeaderText
        {
            get
            {
                return string.IsNullOrEmpty(this.Text) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public object Content { get; set; }

        public Visibility ShowContent
        {
            get
            {
                return this.Content == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public ICommand ClickCommand { get; set; }

        public object CmdParams { get; set; }

        public bool IsCheckable { get; set; }

        public bool IsChecked { get; set; }

        /// <summary>
        /// A non-empty SubMenuItems makes a submenu whatever the text. Otherwise empty or null Text
        /// makes a separator, and any other text makes a normal item.
        /// </summary>
        public MenuItemType MenuItemType
        {
            get
            {
                return this.subMenuItems.Count > 0 ? MenuItemType.Menu : string.IsNullOrEmpty(this.Text) ?
                    MenuItemType.Separator : MenuItemType.Default;
            }
        }

        private List<MenuItemEntity> subMenuItems = new List<MenuItemEntity>();
        public List<MenuItemEntity> SubMenuItems
        {
            get { return this.subMenuItems; }
            // Setting SubMenuItems to null makes MenuItemType throw when it is read.
            set { this.subMenuItems = value; }
        }
    }
}
