using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// A popup menu with escape key and active click consumption support
    /// </summary>
    public class ExtendedPopup : Popup
    {
        /// <summary>
        /// Identifies the ClosesOnEscape dependency property
        /// </summary>
        public static readonly DependencyProperty ClosesOnEscapeProperty =
            DependencyProperty.Register(
                nameof(ClosesOnEscape),
                typeof(bool),
                typeof(ExtendedPopup),
                new PropertyMetadata(true));

        /// <summary>
        /// Identifies the ConsumesClosingClick dependency property
        /// </summary>
        public static readonly DependencyProperty ConsumesClosingClickProperty =
            DependencyProperty.Register(
                nameof(ConsumesClosingClick),
                typeof(bool),
                typeof(ExtendedPopup),
                new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets a value indicating whether the menu should handle the escape key to close itself
        /// </summary>
        public bool ClosesOnEscape
        {
            get
            {
                return (bool)GetValue(ClosesOnEscapeProperty);
            }

            set
            {
                SetValue(ClosesOnEscapeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the menu should consume clicks which cause closing
        /// </summary>
        public bool ConsumesClosingClick
        {
            get
            {
                return (bool)GetValue(ConsumesClosingClickProperty);
            }

            set
            {
                SetValue(ConsumesClosingClickProperty, value);
            }
        }

        /// <summary>
        /// Handles key down events on the menu
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Escape closes the popup only while it is open and ClosesOnEscape is true. StaysOpen
            // must also be false, so a popup left open by design ignores Escape.
            if (e.Key == Key.Escape && IsOpen && !StaysOpen && ClosesOnEscape)
            {
                IsOpen = false;
                // Marking the key handled keeps Escape from reaching other handlers once it has
                // closed the popup.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles mouse down events on the menu
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // This runs for every mouse button, independent of ConsumesClosingClick.
            base.OnMouseDown(e);

            // our popup menu usually has no enabled elements -
            // preventing propagation of the mouse event
            // to underlying elements can fix that
            e.Handled = true;
        }

        /// <summary>
        /// Handles the left mouse button being pressed while the menu is open
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // IsOpen is read before the base call, because the base handling can close a popup
            // whose StaysOpen is false. Comparing the value before and after shows whether this
            // click was the closing one.
            bool isOpen = IsOpen;

            base.OnPreviewMouseLeftButtonDown(e);

            // the default popup behavior eats the left click, but lets the right click go through
            // the web interpreter's popup menus don't have anything to click on,
            // so let's eat the closing click for consistency
            if (isOpen && !IsOpen && !StaysOpen && ConsumesClosingClick)
            {
                // Marking the click handled keeps it from reaching the element under the popup.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the left mouse button being released while the menu is open
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // prevent the menu from being closed by underlying mouse handlers
            // all mouse handling should be done by content
        }

        /// <summary>
        /// Handles the right mouse button being released while the menu is open
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnPreviewMouseRightButtonUp(MouseButtonEventArgs e)
        {
            // prevent the menu from being closed by underlying mouse handlers
            // all mouse handling should be done by content
        }
    }
}
