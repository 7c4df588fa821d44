/*
 * Retry settings for starting or stopping the ScoreConnect service: wait milliseconds and attempt
 * count.
 */
namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

public class ScoreConnectInstallationSettings
{
    public int ScoreConnectServiceStartRetryWaitTime { get; set; }
    public int ScoreConnectStartServiceRetryTimes { get; set; }
}
