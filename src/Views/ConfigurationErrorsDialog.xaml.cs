/*
 * Window whose load handler lets it size itself to its content first, then frees it for manual
 * resizing.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    /// <summary>
    /// Interaction logic for ConfigurationErrorsDialog.xaml
    /// </summary>
    public partial class ConfigurationErrorsDialog : Window
    {
        public ConfigurationErrorsDialog()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Queued at Render priority so the content-based first size is applied before sizing
            // turns manual and the min and max limits are lifted.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                SizeToContent = SizeToContent.Manual;
                MinWidth = MinHeight = 0;
                MaxWidth = MaxHeight = double.PositiveInfinity;
            }), DispatcherPriority.Render);
        }
    }
}
