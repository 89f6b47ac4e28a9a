/*
 * Gives the local address of the web server built from the current settings, and a command that
 * resets them. The address is fixed at construction, so the main view model builds a new instance
 * each time it reads the settings.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    public class ConfigurationSummaryViewModel : ViewModelBase
    {
        public ConfigurationSummaryViewModel(MainWindowViewModel main)
        {
            ServerSettings settings = main.Settings;
            ServerUri = new Uri(string.Format(
                CultureInfo.InvariantCulture, "{0}://localhost:{1}/", settings.UseHttps ? "https" : "http", settings.Port));
            ResetCommand = new RelayCommand(main.ResetToDefaults);
        }

        public Uri ServerUri { get; }

        public RelayCommand ResetCommand { get; }

        /// <summary>
        /// Opens the page in the browser; a relative URI is taken against ServerUri.
        /// </summary>
        public void LaunchBrowser(Uri uri)
        {
            Process.Start(new ProcessStartInfo(new Uri(ServerUri, uri).AbsoluteUri) { UseShellExecute = true })?.Dispose();
        }
    }
}
