using System.Windows;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// A checkbox with text that expands and collapses with the checkbox state 
    /// </summary>
    public class DescriptiveExpandingCheckBox : ExpandingCheckBox
    {
        /// <summary>
        /// Identifies the Description dependency property
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register(
                "Description",
                typeof(object),
                typeof(DescriptiveExpandingCheckBox));

        /// <summary>
        /// Initializes the DescriptiveExpandingCheckBox class
        /// </summary>
        static DescriptiveExpandingCheckBox()
        {
            // Replaces the key inherited from ExpandingCheckBox, so this type gets its own default
            // style rather than the base type's.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(DescriptiveExpandingCheckBox),
                new FrameworkPropertyMetadata(typeof(DescriptiveExpandingCheckBox)));
        }

        /// <summary>
        /// Gets or sets the content of the checkbox description
        /// </summary>
        public object Description
        {
            // Description accepts any object, in the same way as ContentControl content.
            get
            {
                return GetValue(DescriptionProperty);
            }

            set
            {
                SetValue(DescriptionProperty, value);
            }
        }
    }
}
