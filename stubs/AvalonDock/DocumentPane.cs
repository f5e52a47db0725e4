// Stand-in for the third-party AvalonDock docking library (customised 1.x): a pane of
// documents, with the fork's new-document button after its tabs.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;

namespace AvalonDock
{
    /// <summary>
    /// A pane of documents whose constructor parses its tab-control template from XAML on first use
    /// and shares it with later panes; the template adds a new-document button after the tabs,
    /// whose visibility follows IsShowNewDoc and whose click raises NewDocument. Each document tab
    /// header also gets a popup toggle and a close button, bound to that document's IsShowTabPopup,
    /// TabPopupContent and IsCloseable.
    /// </summary>
    public class DocumentPane : Pane
    {
        public static readonly DependencyProperty IsShowNewDocProperty =
            DependencyProperty.Register("IsShowNewDoc", typeof(Visibility), typeof(DocumentPane), new PropertyMetadata(Visibility.Collapsed));

        private const string NewDocumentTemplateXaml =
            "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'"
            + " xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='TabControl'>"
            + "<DockPanel>"
            + "<StackPanel DockPanel.Dock='Top' Orientation='Horizontal'>"
            + "<TabPanel IsItemsHost='True'/>"
            + "<Button x:Name='PART_NewDocument' Content='+' Padding='4,0' VerticalAlignment='Center'/>"
            + "</StackPanel>"
            + "<Border BorderBrush='{TemplateBinding BorderBrush}' BorderThickness='{TemplateBinding BorderThickness}' Background='{TemplateBinding Background}'>"
            + "<ContentPresenter x:Name='PART_SelectedContentHost' ContentSource='SelectedContent'/>"
            + "</Border>"
            + "</DockPanel>"
            + "</ControlTemplate>";

        private static ControlTemplate newDocumentTemplate;

        /// <summary>
        /// Raised when the new-document button is pressed. The sender is this pane.
        /// </summary>
        public event RoutedEventHandler NewDocument;

        public DocumentPane()
        {
            if (newDocumentTemplate == null)
                newDocumentTemplate = (ControlTemplate)XamlReader.Parse(NewDocumentTemplateXaml);
            Template = newDocumentTemplate;
        }

        /// <summary>
        /// Whether the new-document button is shown.
        /// </summary>
        public Visibility IsShowNewDoc
        {
            get { return (Visibility)GetValue(IsShowNewDocProperty); }
            set { SetValue(IsShowNewDocProperty, value); }
        }

        public DockingManager GetManager()
        {
            return DockingManager.FindManager(this);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ButtonBase newDocument = GetTemplateChild("PART_NewDocument") as ButtonBase;
            if (newDocument != null)
            {
                newDocument.SetBinding(VisibilityProperty, new Binding("IsShowNewDoc") { Source = this });
                newDocument.Click += (sender, e) =>
                {
                    if (NewDocument != null)
                        NewDocument(this, new RoutedEventArgs());
                };
            }
        }

        /// <summary>
        /// A document tab also has a close button while its IsCloseable is true, and, while its
        /// IsShowTabPopup is true, a button that opens its TabPopupContent in a popup.
        /// </summary>
        protected override object CreateHeader(ManagedContent content)
        {
            object title = base.CreateHeader(content);
            DocumentContent document = content as DocumentContent;
            if (document == null)
                return title;

            StackPanel header = new StackPanel() { Orientation = Orientation.Horizontal };
            header.Children.Add((UIElement)title);
            ToggleButton popupButton = new ToggleButton() { Content = "▾", Padding = new Thickness(3, 0, 3, 0), Margin = new Thickness(4, 0, 0, 0) };
            popupButton.SetBinding(VisibilityProperty, new Binding("IsShowTabPopup") { Source = document, Converter = new BooleanToVisibilityConverter() });
            popupButton.SetBinding(ToolTipProperty, new Binding("TabPopupToolTip") { Source = document });
            Popup popup = new Popup() { PlacementTarget = popupButton, StaysOpen = false, Child = new ContentControl() };
            ((ContentControl)popup.Child).SetBinding(ContentControl.ContentProperty, new Binding("TabPopupContent") { Source = document });
            popup.SetBinding(Popup.IsOpenProperty, new Binding("IsChecked") { Source = popupButton, Mode = BindingMode.TwoWay });
            header.Children.Add(popupButton);
            header.Children.Add(popup);
            Button close = new Button() { Content = "×", Padding = new Thickness(3, 0, 3, 0), Margin = new Thickness(4, 0, 0, 0) };
            close.SetBinding(VisibilityProperty, new Binding("IsCloseable") { Source = document, Converter = new BooleanToVisibilityConverter() });
            close.Click += (sender, e) => document.Close();
            header.Children.Add(close);
            return header;
        }
    }
}
