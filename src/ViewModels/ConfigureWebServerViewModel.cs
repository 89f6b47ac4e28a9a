/*
 * Runs this program's own executable elevated with the given arguments, without starting the
 * process itself. It sends a LaunchConfiguration message to the view and then waits for the
 * callback. IsBusy disables the command from the send until the callback runs.
 */
using System.Diagnostics;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Offers to configure a web server that does not answer by running this program elevated.
    /// </summary>
    public class ConfigureWebServerViewModel : ViewModelBase
    {
        private readonly string _arguments;

        private bool _isBusy;

        private bool? _dialogResult;

        public ConfigureWebServerViewModel(string arguments)
        {
            _arguments = arguments;
            ConfigureCommand = new RelayCommand(Configure, () => !IsBusy);
        }

        public RelayCommand ConfigureCommand { get; }

        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                if (Set(ref _isBusy, value))
                {
                    ConfigureCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool? DialogResult
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }

        private void Configure()
        {
            IsBusy = true;
            // With UseShellExecute, the "runas" verb asks Windows for elevation.
            var startInfo = new ProcessStartInfo(typeof(ConfigureWebServerViewModel).Assembly.Location, _arguments)
            {
                Verb = "runas",
                UseShellExecute = true
            };
            // The message reaches only the recipients that registered with this token.
            Messenger.Default.Send(
                new ConfigureWebServerMessages.LaunchConfiguration(startInfo, OnConfigured),
                ConfigureWebServerMessages.Token);
        }

        /// <summary>
        /// Null, a cancelled elevation, leaves the dialog open.
        /// </summary>
        private void OnConfigured(bool? configured)
        {
            IsBusy = false;
            // True or false closes the dialog with that result.
            if (configured != null)
            {
                DialogResult = configured;
            }
        }
    }
}
