/*
 * Pages of the setup wizard. The wizard's Next decides their order and skips some of them
 * depending on the answers.
 */
namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Setup
{
    public enum SetupPage
    {
        SelectPreset,
        NetworkType,
        ClientAccess,
        PresetRecommendation,
        ServerPort,
        DataProtection,
        HttpsCertificate,
        Cors,
        AdminUsers,
        AdminPassword,
        Summary
    }
}
