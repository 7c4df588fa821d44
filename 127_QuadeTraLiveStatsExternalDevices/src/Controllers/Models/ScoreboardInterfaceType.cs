/*
 * Ways of reaching the scoreboard: network, cloud or USB.
 */
namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    public enum ScoreboardInterfaceType
    {
        ZalviMexNetwork,
        ZalviMexCloud,
        ZalviMexUsb
    }
}
