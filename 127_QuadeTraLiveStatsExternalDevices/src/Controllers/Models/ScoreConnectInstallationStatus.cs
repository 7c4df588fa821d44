/*
 * Installation and running states returned by CheckInstallationStatus for ScoreConnect.
 */
namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    public enum ScoreConnectInstallationStatus
    {
        Installed,
        NotInstalled,
        NotRunning,
        Running
    }
}
