/*
 * Runs a configuration process when a launch message arrives on the default messenger, passes this
 * window's handle to it as owner, and hands the pending result to the message. Registration
 * happens in the constructor and is removed when the window closes.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using GalaSoft.MvvmLight.Messaging;
using NationalInstruments.Web.ServerConfiguration.Utility;
using NationalInstruments.Web.ServerConfiguration.ViewModels;

namespace NationalInstruments.Web.ServerConfiguration.Views
{
    public partial class ConfigureWebServerDialog : Window
    {
        public ConfigureWebServerDialog()
        {
            InitializeComponent();
            Messenger.Default.Register<ConfigureWebServerMessages.LaunchConfiguration>(this, ConfigureWebServerMessages.Token,
                OnLaunchConfiguration);
        }

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            // Without this the messenger would keep delivering launch messages to a closed window.
            Messenger.Default.Unregister(this);
        }

        private void OnLaunchConfiguration(ConfigureWebServerMessages.LaunchConfiguration msg)
        {
            msg.Execute(LaunchConfigurationAsync(msg.StartInfo));
        }

        private async Task<bool?> LaunchConfigurationAsync(ProcessStartInfo startInfo)
        {
            using (var proc = new Process())
            {
                var windowHelper = new WindowInteropHelper(this);
                // Appends to the caller's ProcessStartInfo in place, so the owner argument follows
                // any arguments it already had.
                startInfo.Arguments += " " + Options.FormatArgument("owner", windowHelper.Handle.ToString());
                proc.StartInfo = startInfo;
                try
                {
                    await proc.RunAsync();
                }
                catch (Win32Exception e) when (e.NativeErrorCode == NativeMethods.ERROR_CANCELLED)
                {
                    // A start that fails with that native error yields null, which is kept apart
                    // from false for a nonzero exit code.
                    return null;
                }

                return proc.ExitCode == 0;
            }
        }
    }
}
