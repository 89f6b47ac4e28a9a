/*
 * User control that loads its layout and clears the reset toggle whenever its reset-cancel handler
 * runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    public partial class ConfigurationSummary : UserControl
    {
        public ConfigurationSummary()
        {
            InitializeComponent();
        }

        private void OnCancelReset(object sender, RoutedEventArgs e)
        {
            // Sets the toggle to unchecked, not to null.
            _resetToggle.IsChecked = false;
        }
    }
}
