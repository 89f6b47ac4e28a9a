using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// Simple control to display an icon followed by a label
    /// </summary>
    public class IconLabel : ContentControl
    {
        /// <summary>
        /// Identifies the Icon dependency property
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(object), typeof(IconLabel));

        /// <summary>
        /// Icon accepts any object, and rendering it is left to the control's default style.
        /// </summary>
        public object Icon
        {
            get
            {
                return GetValue(IconProperty);
            }

            set
            {
                SetValue(IconProperty, value);
            }
        }

        /// <summary>
        /// Makes WPF look up the default style keyed by IconLabel instead of ContentControl.
        /// </summary>
        static IconLabel()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(IconLabel),
                new FrameworkPropertyMetadata(typeof(IconLabel)));
        }
    }
}
