using System.Collections.Specialized;
using System.Windows.Controls;

namespace NationalInstruments.Web.ServerConfiguration.Controls
{
    /// <summary>
    /// ComboBox control that preserves the user's input when editing the items list
    /// </summary>
    public class ItemPreservingComboBox : ComboBox
    {
        /// <summary>
        /// This is true only while the base class processes an items change.
        /// </summary>
        private bool _itemsChanging;

        /// <summary>
        /// Handles the items changed event by suppressing selection change events
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            try
            {
                _itemsChanging = true;
                base.OnItemsChanged(e);
            }
            finally
            {
                // Reset in finally so an exception during the change cannot leave selection
                // handling suppressed.
                _itemsChanging = false;
            }
        }

        /// <summary>
        /// Handles selection changed events, except changes to the editable selection caused by items changing
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // Only editable combo boxes are affected. Skipping base here also skips raising
            // SelectionChanged, so the typed text is left as it is.
            if (_itemsChanging && IsEditable)
            {
                return;
            }

            base.OnSelectionChanged(e);
        }
    }
}
