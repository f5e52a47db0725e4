/*
 * A notice window built in code, with a header holding a title and close button above a scrolling
 * list of NotifyObject entries. The list is bound to one collection that callers fill through
 * NotifyContent, so notices appear as they are added. When ClearAfterClose is set, the visibility
 * handler empties that collection whenever the window becomes hidden, whatever hid it.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Panels
{
    /// <summary>
    /// The program's notice window above the taskbar: lists the notices, newest first (the
    /// caller inserts at 0). With ClearAfterClose the list is emptied each time it hides.
    /// </summary>
    public class TaskbarNotifierWindow : TaskbarNotifierView
    {
        /// <summary>
        /// Readonly, so the ItemsSource set in the constructor and the NotifyContent getter always
        /// refer to the same collection.
        /// </summary>
        private readonly ObservableCollection<NotifyObject> notifyContent = new ObservableCollection<NotifyObject>();

        public TaskbarNotifierWindow()
        {
            // Set before the header is built, because the header's TextBlock copies Title once; a
            // later change of Title does not update the header.
            Title = "消息提醒";
            Width = 300;
            Height = 200;

            Button closeButton = new Button { Content = "×", Width = 24 };
            closeButton.Click += (sender, e) => ForceHidden();
            DockPanel header = new DockPanel { Margin = new Thickness(5, 2, 2, 2) };
            DockPanel.SetDock(closeButton, Dock.Right);
            header.Children.Add(closeButton);
            header.Children.Add(new TextBlock { Text = Title, FontWeight = FontWeights.Bold, VerticalAlignment = VerticalAlignment.Center });

            ItemsControl items = new ItemsControl { ItemsSource = notifyContent, ItemTemplate = CreateItemTemplate(), Margin = new Thickness(5) };
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            panel.Children.Add(header);
            // The list sits in a ScrollViewer, so notices that outgrow the 200-unit height scroll
            // instead of being cut off.
            panel.Children.Add(new ScrollViewer { Content = items, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
            Content = new Border { BorderThickness = new Thickness(1), BorderBrush = SystemColors.ActiveBorderBrush, Background = SystemColors.WindowBrush, Child = panel };

            IsVisibleChanged += (sender, e) =>
            {
                // Only the change to hidden clears, and only with ClearAfterClose, so notices
                // added while hidden stay until the window is shown and hidden again.
                if (!IsVisible && ClearAfterClose)
                {
                    notifyContent.Clear();
                }
            };
        }

        /// <summary>
        /// The notices shown.
        /// </summary>
        public ObservableCollection<NotifyObject> NotifyContent
        {
            get { return notifyContent; }
        }

        /// <summary>
        /// Whether hiding the window also clears the notices.
        /// </summary>
        public bool ClearAfterClose { get; set; }

        private static DataTemplate CreateItemTemplate()
        {
            FrameworkElementFactory title = new FrameworkElementFactory(typeof(TextBlock));
            title.SetBinding(TextBlock.TextProperty, new Binding("Title"));
            title.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);

            FrameworkElementFactory message = new FrameworkElementFactory(typeof(TextBlock));
            message.SetBinding(TextBlock.TextProperty, new Binding("Message"));
            message.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);

            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            // The bottom margin of 5 spaces one notice from the next.
            panel.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 0, 5));
            panel.AppendChild(title);
            panel.AppendChild(message);

            return new DataTemplate(typeof(NotifyObject)) { VisualTree = panel };
        }
    }
}
