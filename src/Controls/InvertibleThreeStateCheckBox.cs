using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// A three-state checkbox with a reversed state cycle
    /// 
    /// Normally a ThreeState checkbox starts at false (unchecked) and goes to true (checked), then to null (indeterminate).
    /// By inverting the state cycle, the checkbox starts at true (checked), then goes to false (unchecked), then to null (indeterminate).
    /// 
    /// The state cycle can also be inverted back to the default behavior.
    /// When a ThreeState checkbox is being used to display a value in a tristate value display, 
    /// you might also want to provide a mechanism to control whether or not the user should be able to reset the display to indeterminate.
    /// By toggling the ThreeState property of the InvertibleThreeStateCheckBox, you control the user interface for resetting to indeterminate.
    /// </summary>
    public class InvertibleThreeStateCheckBox : CheckBox
    {
        /// <summary>
        /// Identifies the IsThreeStateInverted dependency property
        /// </summary>
        public static readonly DependencyProperty IsThreeStateInvertedProperty =
        DependencyProperty.Register(
            nameof(IsThreeStateInverted),
            typeof(bool),
            typeof(InvertibleThreeStateCheckBox),
            new PropertyMetadata(true));

        /// <summary>
        /// Initializes the InvertibleThreeStateCheckBox class
        /// </summary>
        static InvertibleThreeStateCheckBox()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(InvertibleThreeStateCheckBox),
                new FrameworkPropertyMetadata(typeof(InvertibleThreeStateCheckBox)));
        }

        /// <summary>
        /// Gets or sets a value indicating whether the three-state cycle is inverted
        /// </summary>
        public bool IsThreeStateInverted
        {
            get
            {
                return (bool)GetValue(IsThreeStateInvertedProperty);
            }

            set
            {
                SetValue(IsThreeStateInvertedProperty, value);
            }
        }

        /// <summary>
        /// Changes to the next value after handling click or press of SpaceBar
        /// </summary>
        protected override void OnToggle()
        {
            // With the inversion off, the standard CheckBox cycle applies unchanged. The inversion
            // is on by default.
            if (!IsThreeStateInverted)
            {
                base.OnToggle();
                return;
            }

            // The inverted cycle goes null to true, then true to false. From false it goes to null
            // when IsThreeState is set, and otherwise back to true.
            switch (IsChecked)
            {
                // A click can reach null only when IsThreeState is true. If null is set by code or
                // a binding, the next click still gives true.
                case null:
                    IsChecked = true;
                    break;
                case true:
                    IsChecked = false;
                    break;
                default:
                    IsChecked = IsThreeState ? (bool?)null : true;
                    break;
            }
        }
    }
}
