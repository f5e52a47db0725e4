/*
 * Shows a read-only list of keyboard shortcuts. When loaded, the control builds a fixed list of
 * name and key pairs and binds it to the KeyBoard list as its item source. Keyboardkey is the
 * plain row type for those pairs.
 */
using System.Collections.Generic;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Settings;
using SELREREX.TradePeak.Views.Common;
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.Models;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// 快捷键说明界面
    /// </summary>
    public partial class KeyboardShort : BaseUserControl
    {
        public KeyboardShort()
        {
            InitializeComponent();
        }

        public List<Keyboardkey> GetKeyBoard()
        {
            // A new list of six entries in a fixed order is built on every call, so changes to one
            // result never affect the next.
            return new List<Keyboardkey>()
            {
                new Keyboardkey(){KeyBoardName = "隐藏当前面板标题" ,keyBoardKey="Alt"}, 
                new Keyboardkey(){KeyBoardName = "行情面板添加到自选" ,keyBoardKey="Ctrl + Z"},
                new Keyboardkey(){KeyBoardName = "K线分时图切换" ,keyBoardKey="Enter"},                
                new Keyboardkey(){KeyBoardName = "关闭窗体" ,keyBoardKey="Esc"},
                new Keyboardkey(){KeyBoardName = "拖拽自选行情顺序" ,keyBoardKey="Shift + 鼠标左键"},
                new Keyboardkey(){KeyBoardName = "多列排序" ,keyBoardKey="Shift +"}
            };         
        }

        /// <summary>
        /// Each run of this handler binds a fresh list, replacing whatever items were shown before.
        /// </summary>
        private void BaseUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            KeyBoard.ItemsSource =  GetKeyBoard();
        }

        
    }
    /// <summary>
    /// 快捷键模板类
    /// </summary>
    public class Keyboardkey
    {
        public string KeyBoardName { get; set; }//快捷键名称
        public string keyBoardKey { get; set; }//快捷键
    }
}
