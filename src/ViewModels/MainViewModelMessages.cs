/*
 * Defines the payloads the main window's view model sends through the MvvmLight messenger. The
 * view registers with Token to show validation errors or to open the setup wizard.
 */
using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Messages from the main window's view model to its view, sent with Token.
    /// </summary>
    public static class MainViewModelMessages
    {
        public static readonly object Token = new object();

        public class ShowConfigurationErrors
        {
            public ShowConfigurationErrors(IList<string> errors)
            {
                Errors = errors;
            }

            public IList<string> Errors { get; }
        }

        public class ShowPresetWizard
        {
            public ShowPresetWizard(IMainWindowViewModel configuration, bool exitOnCancel)
            {
                Configuration = configuration;
                // True after a reset to the defaults, so a cancel ends the program. False when the
                // wizard is opened from the main window.
                ExitOnCancel = exitOnCancel;
            }

            public IMainWindowViewModel Configuration { get; }

            public bool ExitOnCancel { get; }
        }
    }
}
