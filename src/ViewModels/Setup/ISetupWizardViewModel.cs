namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public interface ISetupWizardViewModel
    {
        /// <summary>
        /// Cancel until the wizard finishes or the custom preset is chosen.
        /// </summary>
        SetupResult Result { get; }
    }
}
