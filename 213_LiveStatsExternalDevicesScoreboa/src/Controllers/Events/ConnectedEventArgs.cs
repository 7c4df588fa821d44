using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events
{
    /// <summary>
    /// Raised by the controller when its reader is connected; IpAddress is set for ZalviMex settings.
    /// </summary>
    public class ConnectedEventArgs : ConnectionEventArgsBase
    {
        public ConnectedEventArgs(ScoreboardInterfaceType type)
            : base(type)
        {
        }

        public ConnectedEventArgs(ScoreboardInterfaceType type, string ipAddress)
            : base(type, ipAddress)
        {
        }
    }
}
