using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// A radio button with content that expands from the radio button to the right
    /// </summary>
    public class ExpandingRadioButton : ContentControl
    {
        /// <summary>
        /// Identifies the Caption dependency property
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(ExpandingRadioButton));

        /// <summary>
        /// Identifies the GroupName dependency property
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.Register("GroupName", typeof(string), typeof(ExpandingRadioButton));

        /// <summary>
        /// Identifies the IsChecked dependency property
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register(
            "IsChecked",
            typeof(bool),
            typeof(ExpandingRadioButton),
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
            typeof(ExpandingRadioButton));

        /// <summary>
        /// Initializes the ExpandingRadioButton class
        /// </summary>
        static ExpandingRadioButton()
        {
            // Makes WPF look up the default style keyed by ExpandingRadioButton instead of
            // ContentControl.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ExpandingRadioButton),
                new FrameworkPropertyMetadata(typeof(ExpandingRadioButton)));
        }

        /// <summary>
        /// Gets or sets the content of the radio button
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
        /// Gets or sets the name of the group that the radio button belongs to
        /// </summary>
        public string GroupName
        {
            // GroupName is only stored. This class never changes IsChecked on other buttons with
            // the same name.
            get
            {
                return (string)GetValue(GroupNameProperty);
            }

            set
            {
                SetValue(GroupNameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the radio button is checked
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
            // The event bubbles from this control, so ancestors can handle Checked for any button
            // in a group.
            if (e.NewValue is true)
            {
                ((ExpandingRadioButton)d).RaiseEvent(new RoutedEventArgs(CheckedEvent));
            }
        }
    }
}
