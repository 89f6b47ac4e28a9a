/*
 * Drives MainWindowViewModel against a settings file in a temporary folder: validation, saving,
 * reverting, the OIDC warning, wizard requests and the running-server check. The constructor loads
 * the view model and registers for the two message types it sends, gathering them in _messages so
 * that each test can assert what would have been shown. Dispose unregisters and disposes the
 * configuration before calling the base Dispose.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using GalaSoft.MvvmLight.Messaging;
using NationalInstruments.Web.ServerConfiguration;
using NationalInstruments.Web.ServerConfiguration.ViewModels;
using Xunit;

namespace SeldeVio.Tests
{
    public class MainWindowViewModelTests : TemporaryFolder
    {
        private readonly ServerConfiguration _configuration;

        private readonly MainWindowViewModel _viewModel;

        private readonly List<object> _messages = new List<object>();

        public MainWindowViewModelTests()
        {
            _configuration = new ServerConfiguration(Folder, false);
            // Load is cast because the tests need members that belong to the main window view
            // model.
            _viewModel = (MainWindowViewModel)_configuration.Load(false);
            Messenger.Default.Register<MainViewModelMessages.ShowConfigurationErrors>(this, MainViewModelMessages.Token, _messages.Add);
            Messenger.Default.Register<MainViewModelMessages.ShowPresetWizard>(this, MainViewModelMessages.Token, _messages.Add);
        }

        public override void Dispose()
        {
            // Messenger.Default is shared by every test, so a registration left behind would
            // gather messages from later tests.
            Messenger.Default.Unregister(this);
            _configuration.Dispose();
            base.Dispose();
        }

        [Fact]
        public void ApplyWithUnconfirmedPasswordShowsErrorsAndSavesNothing()
        {
            _viewModel.Authentication.ChangeAdminPassword = true;
            _viewModel.Authentication.AdminPassword = "secret";
            _viewModel.Authentication.ConfirmAdminPassword = "other";

            _viewModel.ApplyCommand.Execute(null);

            var message = Assert.IsType<MainViewModelMessages.ShowConfigurationErrors>(Assert.Single(_messages));
            Assert.Single(message.Errors);
            // FileInfo.Length throws for a missing file, so this test also expects the
            // constructor's load to leave the file present but empty, with nothing written by the
            // apply.
            Assert.Equal(0, new System.IO.FileInfo(ConfigurationFile).Length);
        }

        [Fact]
        public void ApplySavesAndMarksConfigured()
        {
            _viewModel.Authentication.ChangeAdminPassword = true;
            _viewModel.Authentication.AdminPassword = "secret";
            _viewModel.Authentication.ConfirmAdminPassword = "secret";
            _viewModel.Authentication.LdapEnabled = true;
            _viewModel.Authentication.LdapUrl = "ldap://directory";

            _viewModel.ApplyCommand.Execute(null);

            Assert.Empty(_messages);
            Assert.True(_viewModel.IsServerConfigured);
            ServerSettings saved = _configuration.Read();
            Assert.True(saved.IsConfigured);
            Assert.Equal("ldap://directory", saved.LdapUrl);
            // Only a hash of the admin password is stored, so the test checks that one was written
            // instead of comparing text.
            Assert.NotNull(saved.AdminPasswordHash);
        }

        [Fact]
        public void ValidateNamesEachMissingValue()
        {
            var authentication = new AuthenticationSettingsViewModel
            {
                ChangeAdminPassword = true,
                AdminPassword = " ",
                WindowsSingleDomain = true,
                LdapEnabled = true
            };

            // Three errors are expected: the blank admin password, where whitespace counts as
            // missing, plus one each for the Windows domain and LDAP options, which are switched
            // on with their values left unset.
            Assert.Equal(3, authentication.Validate().Count);
        }

        [Fact]
        public void ApplyKeepsTheStoredLdapPasswordWhenNoneIsTyped()
        {
            var settings = new ServerSettings { LdapBindPassword = "stored" };
            var authentication = new AuthenticationSettingsViewModel();
            // With no LDAP password typed, ApplyTo must keep the stored one. Only a typed value
            // replaces it.
            authentication.Load(settings);

            authentication.ApplyTo(settings);
            Assert.Equal("stored", settings.LdapBindPassword);

            authentication.LdapBindPassword = "new";
            authentication.ApplyTo(settings);
            Assert.Equal("new", settings.LdapBindPassword);
        }

        [Fact]
        public void RevertClearsTheLdapPassword()
        {
            bool cleared = false;
            _viewModel.Authentication.LdapBindPassword = "typed";
            // Revert must both raise LdapPasswordCleared and drop the typed value.
            _viewModel.Authentication.LdapPasswordCleared += (sender, e) => cleared = true;

            _viewModel.RevertCommand.Execute(null);

            Assert.True(cleared);
            Assert.Null(_viewModel.Authentication.LdapBindPassword);
        }

        [Fact]
        public void OidcWithoutHttpsShowsAWarning()
        {
            _viewModel.Authentication.OidcEnabled = true;
            Assert.True(_viewModel.Authentication.ShowOidcWarning);

            // HTTPS is switched on and saved, after which OIDC no longer warns.
            _viewModel.Settings.UseHttps = true;
            _viewModel.Save();
            Assert.False(_viewModel.Authentication.ShowOidcWarning);
        }

        [Fact]
        public void RunSetupAndResetShowTheWizard()
        {
            // Port 8080 is set but never applied. Reset is expected to put the default 9090 into
            // the stored file and into the summary's URI.
            _viewModel.Settings.Port = 8080;
            _viewModel.RunSetupCommand.Execute(null);
            _viewModel.ConfigurationSummary.ResetCommand.Execute(null);

            // Run setup asks for the wizard with ExitOnCancel false, then reset asks with it true,
            // in that order.
            Assert.Collection(
                _messages,
                m => Assert.False(((MainViewModelMessages.ShowPresetWizard)m).ExitOnCancel),
                m => Assert.True(((MainViewModelMessages.ShowPresetWizard)m).ExitOnCancel));
            Assert.Equal(9090, _configuration.Read().Port);
            Assert.Equal("http://localhost:9090/", _viewModel.ConfigurationSummary.ServerUri.ToString());
        }

        [Fact]
        public void ServerIsRunningWhileItsPortIsHeld()
        {
            // Port 0 lets the system choose a free port. Holding it stands for a running server,
            // and after Stop a Refresh must find the port free.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _viewModel.Settings.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            _viewModel.Save();
            Assert.True(_viewModel.ServerControl.IsServerRunning);

            listener.Stop();
            _viewModel.ServerControl.Refresh();
            Assert.False(_viewModel.ServerControl.IsServerRunning);
        }
    }
}
