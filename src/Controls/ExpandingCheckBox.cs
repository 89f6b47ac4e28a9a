using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// A checkbox with content that expands from the checkbox to the right
    /// </summary>
    public class ExpandingCheckBox : ContentControl
    {
        /// <summary>
        /// Identifies the Caption dependency property
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(ExpandingCheckBox));

        /// <summary>
        /// Identifies the IsChecked dependency property
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register(
                "IsChecked",
                typeof(bool),
                typeof(ExpandingCheckBox),
                new FrameworkPropertyMetadata(
                    false,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnCheckedChanged));

        /// <summary>
        /// Identifies the Checked routed event
        /// </summary>
        public static readonly RoutedEvent CheckedEvent =
            EventManager.RegisterRoutedEvent(
            "Checked",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(ExpandingCheckBox));

        /// <summary>
        /// Initializes the ExpandingCheckBox class
        /// </summary>
        static ExpandingCheckBox()
        {
            // WPF looks up the default style keyed by this type. DescriptiveExpandingCheckBox
            // overrides this key again for itself.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ExpandingCheckBox),
                new FrameworkPropertyMetadata(typeof(ExpandingCheckBox)));
        }

        /// <summary>
        /// Gets or sets the content of the checkbox
        /// </summary>
        public object Caption
        {
            get
            {
                return GetValue(CaptionProperty);
            }

            set
            {
                SetValue(CaptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the checkbox is checked
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return (bool)GetValue(IsCheckedProperty);
            }

            // IsChecked binds two-way by default, so changes made here write back to the bound
            // source without Mode=TwoWay.
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        /// <summary>
        /// Occurs when the IsChecked property becomes true
        /// </summary>
        public event RoutedEventHandler Checked
        {
            add
            {
                AddHandler(CheckedEvent, value);
            }

            remove
            {
                RemoveHandler(CheckedEvent, value);
            }
        }

        /// <summary>
        /// Checked is raised only on a false-to-true change, whether it comes from the user, a
        /// binding or code. Setting true while already true raises nothing, and no event marks the
        /// change back to false.
        /// </summary>
        private static void OnCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The event bubbles from this control, so ancestors can handle Checked from any nested
            // instance.
            if (e.NewValue is true)
            {
                ((ExpandingCheckBox)d).RaiseEvent(new RoutedEventArgs(CheckedEvent));
            }
        }
    }
}
