// Stand-in for the third-party Xceed WPF Toolkit control library: a decimal input that steps
// up and down.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Shown as a plain text box. Value is kept between Minimum and Maximum; the text shows it in
    /// FormatString and is read back when the box loses focus or Enter is pressed. The Up and Down
    /// keys change it by Increment.
    /// </summary>
    public class DecimalUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(decimal?), typeof(DecimalUpDown),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register("Increment", typeof(decimal?), typeof(DecimalUpDown), new PropertyMetadata((decimal?)1m));

        /// <summary>
        /// Minimum and Maximum default to null here, so Value has no bounds until they are set; the
        /// toolkit's DecimalUpDown defaults them to decimal.MinValue and decimal.MaxValue.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(decimal?), typeof(DecimalUpDown), new PropertyMetadata(null, OnRangeChanged));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(decimal?), typeof(DecimalUpDown), new PropertyMetadata(null, OnRangeChanged));

        public static readonly DependencyProperty FormatStringProperty =
            DependencyProperty.Register("FormatString", typeof(string), typeof(DecimalUpDown), new PropertyMetadata(string.Empty, OnFormatStringChanged));

        private TextBox textBox;

        static DecimalUpDown()
        {
            FrameworkElementFactory box = new FrameworkElementFactory(typeof(TextBox), "PART_TextBox");
            box.SetValue(Control.BorderBrushProperty, new TemplateBindingExtension(Control.BorderBrushProperty));
            box.SetValue(Control.BorderThicknessProperty, new TemplateBindingExtension(Control.BorderThicknessProperty));
            box.SetValue(Control.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            box.SetValue(Control.ForegroundProperty, new TemplateBindingExtension(Control.ForegroundProperty));
            box.SetValue(TextBox.TextAlignmentProperty, TextAlignment.Right);
            ControlTemplate template = new ControlTemplate(typeof(DecimalUpDown)) { VisualTree = box };
            template.Seal();
            TemplateProperty.OverrideMetadata(typeof(DecimalUpDown), new FrameworkPropertyMetadata(template));
            BorderThicknessProperty.OverrideMetadata(typeof(DecimalUpDown), new FrameworkPropertyMetadata(new Thickness(1)));
        }

        public decimal? Value
        {
            get { return (decimal?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public decimal? Increment
        {
            get { return (decimal?)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        public decimal? Minimum
        {
            get { return (decimal?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public decimal? Maximum
        {
            get { return (decimal?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// A .NET numeric format for the text, such as "0.#" or "F2".
        /// </summary>
        public string FormatString
        {
            get { return (string)GetValue(FormatStringProperty); }
            set { SetValue(FormatStringProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            if (textBox != null)
            {
                textBox.LostFocus -= TextBox_LostFocus;
                textBox.KeyDown -= TextBox_KeyDown;
            }
            base.OnApplyTemplate();
            textBox = GetTemplateChild("PART_TextBox") as TextBox;
            if (textBox != null)
            {
                textBox.LostFocus += TextBox_LostFocus;
                textBox.KeyDown += TextBox_KeyDown;
                ShowValue();
            }
        }

        /// <summary>
        /// Only the Up and Down keys step the value in this stub; the toolkit's control also has
        /// spinner buttons and spins on the mouse wheel while focused.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                ReadText();
                decimal step = Increment ?? 0m;
                Value = (Value ?? 0m) + (e.Key == Key.Up ? step : -step);
                e.Handled = true;
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ReadText();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                ReadText();
        }

        /// <summary>
        /// Empty text clears Value; text that is no number puts the current value back.
        /// </summary>
        private void ReadText()
        {
            if (textBox == null)
                return;
            decimal parsed;
            if (string.IsNullOrWhiteSpace(textBox.Text))
                Value = null;
            else if (decimal.TryParse(textBox.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out parsed))
                Value = parsed;
            ShowValue();
        }

        private void ShowValue()
        {
            if (textBox != null)
                textBox.Text = Value.HasValue ? Value.Value.ToString(FormatString, CultureInfo.CurrentCulture) : string.Empty;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DecimalUpDown)d).ShowValue();
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }

        private static void OnFormatStringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DecimalUpDown)d).ShowValue();
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            DecimalUpDown upDown = (DecimalUpDown)d;
            decimal? value = (decimal?)baseValue;
            if (!value.HasValue)
                return baseValue;
            if (upDown.Minimum.HasValue && value.Value < upDown.Minimum.Value)
                return upDown.Minimum;
            if (upDown.Maximum.HasValue && value.Value > upDown.Maximum.Value)
                return upDown.Maximum;
            return baseValue;
        }
    }
}
