/*
 * Holds the ServerSettings read from a ServerConfiguration and the child view models built from
 * them. Apply validates the authentication edits, writes them into Settings, marks the server
 * configured and saves. Save and ResetToDefaults each write the file and then call Revert, which
 * rereads it and rebuilds the children through Show. Messages to the view go through the messenger
 * with MainViewModelMessages.Token.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    public class MainWindowViewModel : ViewModelBase, IMainWindowViewModel
    {
        private readonly ServerConfiguration _configuration;

        private ConfigurationSummaryViewModel _configurationSummary;

        public MainWindowViewModel(ServerConfiguration configuration, ServerSettings settings)
        {
            _configuration = configuration;
            Settings = settings;
            Authentication = new AuthenticationSettingsViewModel();
            // Created before Show runs, because Show calls its Refresh, which reads Settings.Port
            // through this instance.
            ServerControl = new ServerControlViewModel(this);
            ApplyCommand = new RelayCommand(Apply);
            RevertCommand = new RelayCommand(Revert);
            RunSetupCommand = new RelayCommand(
                () => Messenger.Default.Send(new MainViewModelMessages.ShowPresetWizard(this, false), MainViewModelMessages.Token));
            Show();
        }

        public ServerSettings Settings { get; private set; }

        public bool IsReadOnly
        {
            get { return _configuration.IsReadOnly; }
        }

        public bool IsServerConfigured
        {
            get { return Settings.IsConfigured; }
        }

        public AuthenticationSettingsViewModel Authentication { get; }

        public List<ApplicationSettings> Applications
        {
            get { return Settings.Applications; }
        }

        public ServerControlViewModel ServerControl { get; }

        public ConfigurationSummaryViewModel ConfigurationSummary
        {
            get { return _configurationSummary; }
            private set { Set(ref _configurationSummary, value); }
        }

        public RelayCommand ApplyCommand { get; }

        public RelayCommand RevertCommand { get; }

        public RelayCommand RunSetupCommand { get; }

        public ISetupWizardViewModel CreateSetupWizard(bool exitOnCancel)
        {
            return new SetupWizardViewModel(this, exitOnCancel);
        }

        public void Revert()
        {
            // Replaces the Settings object instead of updating it, so any holder of the old
            // instance keeps the old values.
            Settings = _configuration.Read();
            Show();
            // An empty name tells bindings that every property may have changed, including the
            // computed ones such as IsServerConfigured and Applications.
            RaisePropertyChanged(string.Empty);
        }

        public void Save()
        {
            _configuration.Save(Settings);
            // Rereading after the save makes the view show what the file now holds.
            Revert();
        }

        /// <summary>
        /// Saves the defaults and runs the setup wizard, whose cancel then exits the program.
        /// </summary>
        public void ResetToDefaults()
        {
            _configuration.Save(new ServerSettings());
            Revert();
            Messenger.Default.Send(new MainViewModelMessages.ShowPresetWizard(this, true), MainViewModelMessages.Token);
        }

        private void Show()
        {
            Authentication.Load(Settings);
            // Rebuilt each time, since its ServerUri is fixed when it is constructed.
            ConfigurationSummary = new ConfigurationSummaryViewModel(this);
            ServerControl.Refresh();
        }

        private void Apply()
        {
            // Only the authentication part is validated; nothing is written while any error
            // remains.
            IList<string> errors = Authentication.Validate();
            if (errors.Count != 0)
            {
                Messenger.Default.Send(new MainViewModelMessages.ShowConfigurationErrors(errors), MainViewModelMessages.Token);
                return;
            }
            Authentication.ApplyTo(Settings);
            Settings.IsConfigured = true;
            Save();
        }
    }
}
