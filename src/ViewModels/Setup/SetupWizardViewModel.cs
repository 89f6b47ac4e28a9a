/*
 * Drives the setup wizard as a state machine over SetupPage. The constructor copies the current
 * settings into editable fields, and NextCommand moves CurrentPage on according to the answers.
 * CanGoNext holds back the port and password pages until their input is valid. Finish writes the
 * answers into the main view model's Settings, marks the server configured and saves through the
 * main view model. Close sets Result before DialogResult, so the view can read why the wizard
 * closed.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    /// <summary>
    /// One view model for every page of the setup wizard. A preset, chosen or recommended, fills
    /// in the answers; the pages after it let them be changed, and the summary saves them.
    /// </summary>
    public class SetupWizardViewModel : ViewModelBase, ISetupWizardViewModel
    {
        private readonly MainWindowViewModel _main;

        private SetupPage _currentPage;

        private SetupPreset _preset;

        private bool _isPublicNetwork;

        private bool _allowRemote;

        /// <summary>
        /// Kept as text so the port box can hold any input; CanGoNext checks it before Finish
        /// parses it.
        /// </summary>
        private string _port;

        private bool _useHttps;

        private bool _useInstalledCertificate;

        private bool _corsEnabled;

        /// <summary>
        /// Starts null, since the settings hold only a hash, so a new password has to be typed on
        /// the AdminPassword page.
        /// </summary>
        private string _adminPassword;

        private SetupResult _result;

        private bool? _dialogResult;

        public SetupWizardViewModel(MainWindowViewModel main, bool exitOnCancel)
        {
            _main = main;
            ExitOnCancel = exitOnCancel;
            ServerSettings settings = main.Settings;
            _allowRemote = settings.AllowRemote;
            _port = settings.Port.ToString();
            _useHttps = settings.UseHttps;
            _useInstalledCertificate = settings.UseInstalledCertificate;
            _corsEnabled = settings.CorsEnabled;
            // The same array instance as in Settings; the wizard does not change it.
            AdminUsers = settings.AdminUsers;
            NextCommand = new RelayCommand(Next, CanGoNext);
        }

        public SetupPage CurrentPage
        {
            get { return _currentPage; }
            private set
            {
                if (Set(ref _currentPage, value))
                {
                    RaisePropertyChanged(nameof(IsLastPage));
                    // Whether Next is allowed depends on the page, so it is re-evaluated on every
                    // page change.
                    NextCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public SetupPreset Preset
        {
            get { return _preset; }
            set { Set(ref _preset, value); }
        }

        public bool IsPublicNetwork
        {
            get { return _isPublicNetwork; }
            set
            {
                if (Set(ref _isPublicNetwork, value))
                {
                    RaisePropertyChanged(nameof(RecommendedPreset));
                }
            }
        }

        public bool AllowRemote
        {
            get { return _allowRemote; }
            set
            {
                if (Set(ref _allowRemote, value))
                {
                    RaisePropertyChanged(nameof(RecommendedPreset));
                }
            }
        }

        /// <summary>
        /// Used only on the Help path. Without remote access it gives SimpleLocal; with remote
        /// access it gives Public on a public network and SecureRemote otherwise. InsecureRemote is
        /// never recommended.
        /// </summary>
        public SetupPreset RecommendedPreset
        {
            get
            {
                if (!AllowRemote)
                {
                    return SetupPreset.SimpleLocal;
                }
                return IsPublicNetwork ? SetupPreset.Public : SetupPreset.SecureRemote;
            }
        }

        public string Port
        {
            get { return _port; }
            set
            {
                if (Set(ref _port, value))
                {
                    NextCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool UseHttps
        {
            get { return _useHttps; }
            set { Set(ref _useHttps, value); }
        }

        public bool UseInstalledCertificate
        {
            get { return _useInstalledCertificate; }
            set { Set(ref _useInstalledCertificate, value); }
        }

        public bool CorsEnabled
        {
            get { return _corsEnabled; }
            set { Set(ref _corsEnabled, value); }
        }

        public string[] AdminUsers { get; }

        public string AdminPassword
        {
            get { return _adminPassword; }
            set
            {
                if (Set(ref _adminPassword, value))
                {
                    NextCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool ExitOnCancel { get; }

        public bool IsLastPage
        {
            get { return CurrentPage == SetupPage.Summary; }
        }

        public SetupResult Result
        {
            get { return _result; }
            private set { Set(ref _result, value); }
        }

        public bool? DialogResult
        {
            get { return _dialogResult; }
            private set { Set(ref _dialogResult, value); }
        }

        public RelayCommand NextCommand { get; }

        private bool CanGoNext()
        {
            switch (CurrentPage)
            {
                case SetupPage.ServerPort:
                    // The port must lie in 1 to 65535: "0", "70000" or "abc" keep Next disabled,
                    // while "8080" enables it.
                    return int.TryParse(Port, out int port) && port >= 1 && port <= 65535;
                case SetupPage.AdminPassword:
                    return !string.IsNullOrWhiteSpace(AdminPassword);
                default:
                    return true;
            }
        }

        private void Next()
        {
            switch (CurrentPage)
            {
                case SetupPage.SelectPreset:
                    if (Preset == SetupPreset.Custom)
                    {
                        // Closes at once with nothing written to the settings.
                        Close(SetupResult.GoToAdvanced);
                    }
                    else if (Preset == SetupPreset.Help)
                    {
                        CurrentPage = SetupPage.NetworkType;
                    }
                    else
                    {
                        // ApplyPreset moves on to ServerPort, so a chosen preset skips the Help
                        // questions.
                        ApplyPreset(Preset);
                    }
                    break;
                case SetupPage.NetworkType:
                    CurrentPage = SetupPage.ClientAccess;
                    break;
                case SetupPage.ClientAccess:
                    CurrentPage = SetupPage.PresetRecommendation;
                    break;
                case SetupPage.PresetRecommendation:
                    ApplyPreset(RecommendedPreset);
                    break;
                case SetupPage.ServerPort:
                    CurrentPage = SetupPage.DataProtection;
                    break;
                case SetupPage.DataProtection:
                    // The certificate page appears only with HTTPS, and the CORS page only with
                    // remote access. For example, SimpleLocal goes ServerPort, DataProtection,
                    // AdminUsers, AdminPassword, Summary.
                    CurrentPage = UseHttps ? SetupPage.HttpsCertificate : PageAfterCertificate();
                    break;
                case SetupPage.HttpsCertificate:
                    CurrentPage = PageAfterCertificate();
                    break;
                case SetupPage.Cors:
                    CurrentPage = SetupPage.AdminUsers;
                    break;
                case SetupPage.AdminUsers:
                    CurrentPage = SetupPage.AdminPassword;
                    break;
                case SetupPage.AdminPassword:
                    CurrentPage = SetupPage.Summary;
                    break;
                case SetupPage.Summary:
                    Finish();
                    break;
            }
        }

        private SetupPage PageAfterCertificate()
        {
            return AllowRemote ? SetupPage.Cors : SetupPage.AdminUsers;
        }

        private void ApplyPreset(SetupPreset preset)
        {
            // Every preset except SimpleLocal allows remote access. SecureRemote and Public use
            // HTTPS, and only Public uses the installed certificate, so InsecureRemote gives
            // remote access over plain HTTP. The port and the CORS setting keep the values loaded
            // from the settings.
            AllowRemote = preset != SetupPreset.SimpleLocal;
            UseHttps = preset == SetupPreset.SecureRemote || preset == SetupPreset.Public;
            UseInstalledCertificate = preset == SetupPreset.Public;
            CurrentPage = SetupPage.ServerPort;
        }

        private void Finish()
        {
            ServerSettings settings = _main.Settings;
            // Parses the text accepted on the ServerPort page.
            settings.Port = int.Parse(Port);
            settings.AllowRemote = AllowRemote;
            settings.UseHttps = UseHttps;
            settings.UseInstalledCertificate = UseInstalledCertificate;
            settings.CorsEnabled = CorsEnabled;
            // A new hash is always stored, replacing the administrator password hash that was
            // there.
            settings.SetAdminPassword(AdminPassword);
            settings.IsConfigured = true;
            // Save writes the file and rereads it, replacing main.Settings with a new object.
            _main.Save();
            Close(SetupResult.Finish);
        }

        private void Close(SetupResult result)
        {
            Result = result;
            // Set to true even for GoToAdvanced, so only Result tells the outcomes apart. A dialog
            // closed any other way leaves Result at Cancel.
            DialogResult = true;
        }
    }
}
