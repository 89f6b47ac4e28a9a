/*
 * Setup wizard choices; Help asks questions, Custom leaves for the advanced settings.
 */
namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public enum SetupPreset
    {
        SimpleLocal,
        SecureRemote,
        InsecureRemote,
        Public,
        Help,
        Custom
    }
}
