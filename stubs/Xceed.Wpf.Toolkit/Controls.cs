// Stand-in for Xceed.Wpf.Toolkit (Extended.Wpf.Toolkit), which is not served: only the controls
// and members that LoginView.xaml and LoginView.xaml.cs use.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>A TextBox that carries a watermark, the hint shown for an empty box.</summary>
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register(nameof(Watermark), typeof(object), typeof(WatermarkTextBox));

        public object Watermark
        {
            get => GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }
    }

    /// <summary>Shows one mask character for each character typed; Password holds what was typed.</summary>
    public class WatermarkPasswordBox : WatermarkTextBox
    {
        private bool masking;

        public string Password { get; private set; } = string.Empty;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (masking) return;
            foreach (var change in e.Changes)
            {
                Password = Password.Remove(change.Offset, change.RemovedLength)
                    .Insert(change.Offset, Text.Substring(change.Offset, change.AddedLength));
            }
            masking = true;
            var caret = CaretIndex;
            Text = new string('●', Password.Length);
            CaretIndex = caret;
            masking = false;
            base.OnTextChanged(e);
        }
    }

    /// <summary>Shows and edits a short number; Value binds two-way by default.</summary>
    public class ShortUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(short?), typeof(ShortUpDown),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((ShortUpDown)d).Text = (e.NewValue as short?)?.ToString(CultureInfo.CurrentCulture)));

        public short? Value
        {
            get => (short?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (short.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out var number))
                Value = number;
            base.OnTextChanged(e);
        }
    }
}
