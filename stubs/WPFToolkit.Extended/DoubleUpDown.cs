// Stand-in for the Extended WPF Toolkit's DoubleUpDown (Xceed.Wpf.Toolkit in WPFToolkit.Extended.dll),
// which no package registry serves. It holds only the members Easy Create Card uses: a text box whose
// typed number sets Value, whose Up/Down keys step Value by Increment, and which shows Value in FormatString.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class DoubleUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double?), typeof(DoubleUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        private bool synchronizing;

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public double Increment { get; set; } = 1d;

        public string FormatString { get; set; } = "";

        private static void OnValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DoubleUpDown box = (DoubleUpDown)sender;
            if (box.synchronizing)
                return;
            box.synchronizing = true;
            box.Text = box.Value.HasValue ? box.Value.Value.ToString(box.FormatString, CultureInfo.CurrentCulture) : "";
            box.synchronizing = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (synchronizing)
                return;
            double number;
            synchronizing = true;
            Value = double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out number) ? number : (double?)null;
            synchronizing = false;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                Value = (Value ?? 0d) + (e.Key == Key.Up ? Increment : -Increment);
                e.Handled = true;
            }
        }
    }
}
