/*
 * Backs a condition-list dialog and supplies the style selector for its rows. ConditionList builds
 * a ConditionListViewModel from the category it is given, and its OK and Cancel handlers end the
 * hosting window. ListBoxItemStyleSelector maps each row's ConditionId to an item style taken from
 * application resources, with a shared default for IDs it does not list.
 */
namespace SELREREX.TradePeak.Views.Futures
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using SELREREX.TradePeak.Entity;
    using SELREREX.TradePeak.ViewModels.Futures;

    /// <summary>
    /// ConditionList.xaml 的交互逻辑
    /// </summary>
    public partial class ConditionList : SELREREX.TradePeak.Views.Common.BaseUserControl
    {
        public ConditionListViewModel ViewModel
        {
            get { return this.DataContext as ConditionListViewModel; }
        }

        public ConditionList(ConditionCategory conditionCategory)
        {
            this.InitializeComponent();
            this.DataContext = new ConditionListViewModel(conditionCategory);
        }

        /// <summary>
        /// Setting DialogResult to true closes a window shown with ShowDialog and makes that call
        /// return true.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.DialogResult = true;
            }
        }

        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.Close();
            }
        }
    }

    /// <summary>
    /// 设置条件列表里面子项的样式
    /// </summary>
    public class ListBoxItemStyleSelector : StyleSelector
    {
        /// <summary>
        /// Filled once per selector instance when the selector is built, so the styles must already
        /// be in application resources by then. The ResourceDictionary indexer gives null for an
        /// absent key, and that null is stored as the style.
        /// </summary>
        private Dictionary<ConditionID, Style> conditionStyles =
            new Dictionary<ConditionID, Style>()
        { 
            //蜡烛主元汇总样式
            { ConditionID.Cover_LJZY, (Style)App.Current.Resources["ListBoxItemStyle_Cover_LJZY"] },
            { ConditionID.Cover_DSZY, (Style)App.Current.Resources["ListBoxItemStyle_Cover_DSZY"] },
            { ConditionID.Cover_DSZS, (Style)App.Current.Resources["ListBoxItemStyle_Cover_DSZS"] },      
            { ConditionID.Cover_GZZYZS, (Style)App.Current.Resources["ListBoxItemStyle_Cover_GZZYZS"] },      

            //行情主元
            { ConditionID.Cover_ZDJG, (Style)App.Current.Resources["ListBoxItemStyle_Cover_ZDJG"] },
            { ConditionID.Cover_ZXJ, (Style)App.Current.Resources["ListBoxItemStyle_Cover_ZXJ"] },
            { ConditionID.Cover_ZGJ, (Style)App.Current.Resources["ListBoxItemStyle_Cover_ZGJ"] },
            { ConditionID.Cover_ZDJ, (Style)App.Current.Resources["ListBoxItemStyle_Cover_ZDJ"] },
            { ConditionID.Cover_RJJ, (Style)App.Current.Resources["ListBoxItemStyle_Cover_RJJ"] },
            { ConditionID.Cover_DRKPJ, (Style)App.Current.Resources["ListBoxItemStyle_Cover_DRKPJ"] },
            { ConditionID.Cover_GDHL, (Style)App.Current.Resources["ListBoxItemStyle_Cover_GDHL"] },
            { ConditionID.Cover_DDSZ, (Style)App.Current.Resources["ListBoxItemStyle_Cover_DDSZ"] },
            { ConditionID.Cover_RNSDSZ, (Style)App.Current.Resources["ListBoxItemStyle_Cover_RNSDSZ"] },
            { ConditionID.Cover_RNSDXD, (Style)App.Current.Resources["ListBoxItemStyle_Cover_RNSDXD"] },      
            { ConditionID.Cover_SJ, (Style)App.Current.Resources["ListBoxItemStyle_Cover_SJ"] },      
            { ConditionID.Cover_FXD, (Style)App.Current.Resources["ListBoxItemStyle_Cover_FXD"] },      
            { ConditionID.Cover_DTQY, (Style)App.Current.Resources["ListBoxItemStyle_Cover_DTQY"] },

            { ConditionID.CoverAdd_ZDJG, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_ZDJG"] },
            { ConditionID.CoverAdd_ZXJ, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_ZXJ"] },
            { ConditionID.CoverAdd_ZGJ, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_ZGJ"] },
            { ConditionID.CoverAdd_ZDJ, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_ZDJ"] },
            { ConditionID.CoverAdd_RJJ, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_RJJ"] },
            { ConditionID.CoverAdd_DRKPJ, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_DRKPJ"] },
            { ConditionID.CoverAdd_GDHL, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_GDHL"] },
            { ConditionID.CoverAdd_DDSZ, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_DDSZ"] },
            { ConditionID.CoverAdd_RNSDSZ, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_RNSDSZ"] },
            { ConditionID.CoverAdd_RNSDXD, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_RNSDXD"] },      
            { ConditionID.CoverAdd_SJ, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_SJ"] },      
            { ConditionID.CoverAdd_FXD, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_FXD"] },      
            { ConditionID.CoverAdd_DTQY, (Style)App.Current.Resources["ListBoxItemStyle_CoverAdd_DTQY"] },

  
            { ConditionID.Open_ZDJG, (Style)App.Current.Resources["ListBoxItemStyle_Open_ZDJG"] },
            { ConditionID.Open_ZXJ, (Style)App.Current.Resources["ListBoxItemStyle_Open_ZXJ"] },
            { ConditionID.Open_ZGJ, (Style)App.Current.Resources["ListBoxItemStyle_Open_ZGJ"] },
            { ConditionID.Open_ZDJ, (Style)App.Current.Resources["ListBoxItemStyle_Open_ZDJ"] },
            { ConditionID.Open_RJJ, (Style)App.Current.Resources["ListBoxItemStyle_Open_RJJ"] },
            { ConditionID.Open_DRKPJ, (Style)App.Current.Resources["ListBoxItemStyle_Open_DRKPJ"] },
            { ConditionID.Open_GDHL, (Style)App.Current.Resources["ListBoxItemStyle_Open_GDHL"] },
            { ConditionID.Open_DDSZ, (Style)App.Current.Resources["ListBoxItemStyle_Open_DDSZ"] },
            { ConditionID.Open_RNSDSZ, (Style)App.Current.Resources["ListBoxItemStyle_Open_RNSDSZ"] },
            { ConditionID.Open_RNSDXD, (Style)App.Current.Resources["ListBoxItemStyle_Open_RNSDXD"] },      
            { ConditionID.Open_SJ, (Style)App.Current.Resources["ListBoxItemStyle_Open_SJ"] },      
            { ConditionID.Open_FXD, (Style)App.Current.Resources["ListBoxItemStyle_Open_FXD"] },      
            { ConditionID.Open_DTQY, (Style)App.Current.Resources["ListBoxItemStyle_Open_DTQY"] },

            { ConditionID.OpenAdd_ZDJG, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_ZDJG"] },
            { ConditionID.OpenAdd_ZXJ, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_ZXJ"] },
            { ConditionID.OpenAdd_ZGJ, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_ZGJ"] },
            { ConditionID.OpenAdd_ZDJ, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_ZDJ"] },
            { ConditionID.OpenAdd_RJJ, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_RJJ"] },
            { ConditionID.OpenAdd_DRKPJ, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_DRKPJ"] },
            { ConditionID.OpenAdd_GDHL, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_GDHL"] },
            { ConditionID.OpenAdd_DDSZ, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_DDSZ"] },
            { ConditionID.OpenAdd_RNSDSZ, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_RNSDSZ"] },
            { ConditionID.OpenAdd_RNSDXD, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_RNSDXD"] },      
            { ConditionID.OpenAdd_SJ, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_SJ"] },      
            { ConditionID.OpenAdd_FXD, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_FXD"] },      
            { ConditionID.OpenAdd_DTQY, (Style)App.Current.Resources["ListBoxItemStyle_OpenAdd_DTQY"] },            
        };

        /// <summary>
        /// Items must be ConditionDataEntity, or this throws NullReferenceException. An ID with no
        /// entry (the Entry/Exit/StopLoss/Goal conditions) gets the theme's plain condition row
        /// style.
        /// </summary>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            ConditionDataEntity data = item as ConditionDataEntity;
            ItemsControl.ItemsControlFromItemContainer(container);
            Style style;
            // TryFindResource returns null instead of throwing when the default style is absent,
            // and a null style leaves the container with its normal style.
            return conditionStyles.TryGetValue(data.ConditionId, out style) ? style : (Style)Application.Current.TryFindResource("ConditionListBoxItemStyle");
        }
    }
}
