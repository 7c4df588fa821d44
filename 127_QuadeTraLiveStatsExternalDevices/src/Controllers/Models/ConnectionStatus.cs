namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    /// <summary>
    /// Connecting sits between Disconnected and Connected while a reader is starting; Disconnecting
    /// lasts from Disconnect until the session is cancelled.
    /// </summary>
    public enum ConnectionStatus
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting
    }
}
