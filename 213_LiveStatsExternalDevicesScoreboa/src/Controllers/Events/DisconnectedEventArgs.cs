using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events
{
    /// <summary>
    /// Raised by the controller when its reader is disconnected; IpAddress is set for ZalviMex settings.
    /// </summary>
    public class DisconnectedEventArgs : ConnectionEventArgsBase
    {
        public DisconnectedEventArgs(ScoreboardInterfaceType type)
            : base(type)
        {
        }

        public DisconnectedEventArgs(ScoreboardInterfaceType type, string ipAddress)
            : base(type, ipAddress)
        {
        }
    }
}
