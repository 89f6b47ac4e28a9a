using NationalInstruments.Web.ServerConfiguration.ViewModels.Setup;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    public interface IMainWindowViewModel
    {
        bool IsServerConfigured { get; }

        ServerControlViewModel ServerControl { get; }

        ConfigurationSummaryViewModel ConfigurationSummary { get; }

        ISetupWizardViewModel CreateSetupWizard(bool exitOnCancel);

        /// <summary>
        /// Reads the configuration again, dropping changes that were not applied.
        /// </summary>
        void Revert();
    }
}
