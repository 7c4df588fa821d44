/*
 * Connection states the controller moves through between Connect and a reader disconnect.
 */
namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    public enum ConnectionStatus
    {
        Disconnected,
        Disconnecting,
        Connecting,
        Connected
    }
}
