/*
 * Covers the load-error dialog's repair action, the elevated relaunch used to configure the
 * server, awaiting a process exit, and splitting link text. Tests that touch files work in the
 * folder given by the TemporaryFolder base.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using NationalInstruments.Web.ServerConfiguration;
using NationalInstruments.Web.ServerConfiguration.Utility;
using NationalInstruments.Web.ServerConfiguration.ViewModels;
using Xunit;

namespace SeldeVio.Tests
{
    public class DialogViewModelTests : TemporaryFolder
    {
        [Fact]
        public void RepairResetsASettingsFileItCannotRead()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(ConfigurationFile, "<broken");
            using (var configuration = new ServerConfiguration(Folder, false))
            {
                // Record.Exception captures what loading the malformed file throws, so the dialog
                // gets the same error it would get after a failed start.
                Exception error = Record.Exception(() => configuration.Load(false));
                var repair = new ApplicationLoadErrorViewModel(configuration, error);

                repair.RepairCommand.Execute(null);

                Assert.True(repair.DialogResult);
                Assert.Contains(error.Message, repair.ErrorReport);
                // The file loads again and reports an unconfigured server, so repair replaced the
                // bad content with defaults.
                Assert.False(configuration.Load(false).IsServerConfigured);
            }
        }

        [Fact]
        public void RepairIsNotOfferedWhenReadOnly()
        {
            using (var configuration = new ServerConfiguration(Folder, true))
            {
                Assert.False(new ApplicationLoadErrorViewModel(configuration, null).RepairCommand.CanExecute(null));
            }
        }

        [Fact]
        public void ConfigureLaunchesThisProgramElevatedAndTakesItsAnswer()
        {
            var viewModel = new ConfigureWebServerViewModel(Options.FormatArgument("setup"));
            ConfigureWebServerMessages.LaunchConfiguration launch = null;
            // The view model starts no process itself but sends this message on the shared token.
            // Unregistering in finally keeps the handler from catching messages in other tests.
            Messenger.Default.Register<ConfigureWebServerMessages.LaunchConfiguration>(this, ConfigureWebServerMessages.Token, m => launch = m);
            try
            {
                viewModel.ConfigureCommand.Execute(null);
            }
            finally
            {
                Messenger.Default.Unregister(this);
            }

            Assert.Equal("--setup", launch.StartInfo.Arguments);
            Assert.Equal("runas", launch.StartInfo.Verb);
            Assert.EndsWith("SeldeVio.exe", launch.StartInfo.FileName);
            Assert.True(viewModel.IsBusy);

            // Execute takes the launched program's answer: null clears IsBusy and leaves
            // DialogResult null, while true becomes the dialog result.
            launch.Execute(Task.FromResult<bool?>(null));
            Assert.Null(viewModel.DialogResult);
            Assert.False(viewModel.IsBusy);

            launch.Execute(Task.FromResult<bool?>(true));
            Assert.True(viewModel.DialogResult);
        }

        [Fact]
        public async Task RunAsyncCompletesWhenTheProcessExits()
        {
            // Runs sh so that the exit code is a known 3, which RunAsync must still make readable
            // once it completes.
            using (var process = new Process { StartInfo = new ProcessStartInfo("sh", "-c \"exit 3\"") { UseShellExecute = false } })
            {
                await process.RunAsync();

                Assert.Equal(3, process.ExitCode);
            }
        }

        [Fact]
        public void LinkStringSplitsTextsAndLinks()
        {
            var linkString = new LinkString("A {0:L} B {1:M}");

            // Each {index:name} placeholder splits the text, so two links give three text parts.
            // The last part is empty because the string ends with a link.
            Assert.Equal(new[] { "A ", " B ", "" }, linkString.TextParts);
            Assert.Equal(new[] { (0, "L"), (1, "M") }, linkString.Links);
        }
    }
}
