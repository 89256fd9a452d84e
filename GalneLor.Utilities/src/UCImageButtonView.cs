using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Utilities
{
    /// <summary>
    /// The button of the detail views (save, cancel, memo). Command comes from the button;
    /// ButtonIsDefault makes it the button Enter presses.
    /// </summary>
    public class UCImageButtonView : Button
    {
        public static readonly DependencyProperty ButtonIsDefaultProperty =
            DependencyProperty.Register(
                "ButtonIsDefault",
                typeof(bool), typeof(UCImageButtonView),
                new PropertyMetadata(false, (d, e) => ((UCImageButtonView)d).IsDefault = (bool)e.NewValue));
        public bool ButtonIsDefault
        {
            get => (bool)GetValue(ButtonIsDefaultProperty);
            set => SetValue(ButtonIsDefaultProperty, value);
        }
    }
}
