/*
 * Walks the setup wizard page by page, checking which pages follow from each preset and answer,
 * when Next is allowed, and what finishing saves. Each test starts from a wizard created by a
 * configuration loaded in a temporary folder. Next asserts that the command is enabled, runs it,
 * and records the page it lands on, so _pages holds the path taken.
 */
using System.Collections.Generic;
using NationalInstruments.Web.ServerConfiguration;
using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup;
using Xunit;

namespace SeldeVio.Tests
{
    public class SetupWizardViewModelTests : TemporaryFolder
    {
        private readonly ServerConfiguration _configuration;

        private readonly SetupWizardViewModel _wizard;

        private readonly List<SetupPage> _pages = new List<SetupPage>();

        public SetupWizardViewModelTests()
        {
            _configuration = new ServerConfiguration(Folder, false);
            _wizard = (SetupWizardViewModel)_configuration.Load(false).CreateSetupWizard(true);
        }

        public override void Dispose()
        {
            _configuration.Dispose();
            base.Dispose();
        }

        private void Next()
        {
            Assert.True(_wizard.NextCommand.CanExecute(null));
            _wizard.NextCommand.Execute(null);
            _pages.Add(_wizard.CurrentPage);
        }

        [Fact]
        public void SimpleLocalRunsThroughToSummaryAndSaves()
        {
            _wizard.Preset = SetupPreset.SimpleLocal;
            Next();
            _wizard.Port = "8080";
            Next();
            Next();
            Next();
            _wizard.AdminPassword = "secret";
            Next();
            Assert.True(_wizard.IsLastPage);
            // Next on the last page finishes instead of moving on, so Summary is recorded twice
            // and the settings are saved.
            Next();

            Assert.Equal(
                new List<SetupPage> { SetupPage.ServerPort, SetupPage.DataProtection, SetupPage.AdminUsers, SetupPage.AdminPassword, SetupPage.Summary, SetupPage.Summary },
                _pages);
            Assert.Equal(SetupResult.Finish, _wizard.Result);
            Assert.True(_wizard.DialogResult);
            ServerSettings saved = _configuration.Read();
            Assert.True(saved.IsConfigured);
            Assert.Equal(8080, saved.Port);
            // The simple local preset leaves remote access off.
            Assert.False(saved.AllowRemote);
        }

        [Fact]
        public void HelpRecommendsPublicForRemoteAccessOnAPublicNetwork()
        {
            _wizard.Preset = SetupPreset.Help;
            Next();
            _wizard.IsPublicNetwork = true;
            Next();
            _wizard.AllowRemote = true;
            Next();
            // A public network with remote clients leads to the Public preset, and accepting it
            // turns on HTTPS with the installed certificate.
            Assert.Equal(SetupPreset.Public, _wizard.RecommendedPreset);
            Next();

            Assert.Equal(new List<SetupPage> { SetupPage.NetworkType, SetupPage.ClientAccess, SetupPage.PresetRecommendation, SetupPage.ServerPort }, _pages);
            Assert.True(_wizard.UseHttps);
            Assert.True(_wizard.UseInstalledCertificate);
        }

        [Fact]
        public void CustomGoesToAdvanced()
        {
            _wizard.Preset = SetupPreset.Custom;
            Next();

            // Custom ends the wizard at once with GoToAdvanced and saves nothing, so the stored
            // settings stay unconfigured.
            Assert.Equal(SetupResult.GoToAdvanced, _wizard.Result);
            Assert.True(_wizard.DialogResult);
            Assert.False(_configuration.Read().IsConfigured);
        }

        [Fact]
        public void NextNeedsAValidPortAndAPassword()
        {
            Next();
            // Port 0 is refused while 65535, the largest TCP port, passes. A whitespace-only
            // password is refused as well.
            _wizard.Port = "0";
            Assert.False(_wizard.NextCommand.CanExecute(null));
            _wizard.Port = "65535";
            Next();
            Next();
            Next();
            Assert.Equal(SetupPage.AdminPassword, _wizard.CurrentPage);
            _wizard.AdminPassword = " ";
            Assert.False(_wizard.NextCommand.CanExecute(null));
        }

        [Fact]
        public void CertificateAndCorsPagesFollowTheAnswers()
        {
            _wizard.Preset = SetupPreset.SecureRemote;
            Next();
            Next();
            Next();
            Next();
            // Secure remote adds the certificate and CORS pages after data protection, where the
            // simple local path goes to admin users.
            Assert.Equal(new List<SetupPage> { SetupPage.ServerPort, SetupPage.DataProtection, SetupPage.HttpsCertificate, SetupPage.Cors }, _pages);
        }
    }
}
