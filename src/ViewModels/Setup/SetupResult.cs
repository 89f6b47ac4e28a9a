/*
 * How the setup wizard closed; Cancel is the default value.
 */
namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public enum SetupResult
    {
        Cancel,
        Finish,
        GoToAdvanced
    }
}
