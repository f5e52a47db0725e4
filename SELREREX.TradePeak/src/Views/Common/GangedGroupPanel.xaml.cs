using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using SELREREX.TradePeak.ViewModels;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// GangedGroupPanel.xaml 的交互逻辑
    /// </summary>
    public partial class GangedGroupPanel : UserControl
    {
        private INotifyCollectionChanged groupIds;

        /// <summary>
        /// One toggle per linkage group. The data context is the panel's BaseGangedViewModel; a
        /// click runs its SelectGroupCmd, which joins or leaves that group.
        /// </summary>
        public GangedGroupPanel()
        {
            InitializeComponent();

            int number = 1;
            foreach (GroupID groupId in Enum.GetValues(typeof(GroupID)))
            {
                ToggleButton btn = new ToggleButton { Content = number++, Tag = groupId, ToolTip = groupId.ToString(), CommandParameter = groupId };
                btn.SetBinding(ButtonBase.CommandProperty, new Binding("SelectGroupCmd"));
                panelGroups.Children.Add(btn);
            }

            DataContextChanged += GangedGroupPanel_DataContextChanged;
        }

        private void GangedGroupPanel_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            INotifyPropertyChanged oldVM = e.OldValue as INotifyPropertyChanged;
            if (oldVM != null)
            {
                oldVM.PropertyChanged -= ViewModel_PropertyChanged;
            }
            INotifyPropertyChanged newVM = e.NewValue as INotifyPropertyChanged;
            if (newVM != null)
            {
                newVM.PropertyChanged += ViewModel_PropertyChanged;
            }
            RefreshGroupButtons();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "GroupIds")
            {
                Dispatcher.BeginInvoke(new Action(RefreshGroupButtons));
            }
        }

        private void GroupIds_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(RefreshGroupButtons));
        }

        /// <summary>
        /// A toggle is checked while its group is in the view model's GroupIds. The collection is
        /// watched as well, because a zoomed copy of a module refills it in place.
        /// </summary>
        private void RefreshGroupButtons()
        {
            BaseGangedViewModel vm = DataContext as BaseGangedViewModel;

            if (groupIds != null)
            {
                groupIds.CollectionChanged -= GroupIds_CollectionChanged;
            }
            groupIds = vm != null ? vm.GroupIds : null;
            if (groupIds != null)
            {
                groupIds.CollectionChanged += GroupIds_CollectionChanged;
            }

            foreach (ToggleButton btn in panelGroups.Children)
            {
                btn.IsChecked = vm != null && vm.GroupIds != null && vm.GroupIds.Contains((GroupID)btn.Tag);
            }
        }
    }
}
