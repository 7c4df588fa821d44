using System;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events
{
    /// <summary>
    /// Shared args for Connected and Disconnected. IpAddress stays null when built with the
    /// type-only constructor, which the controller uses for non-ZalviMex settings.
    /// </summary>
    public abstract class ConnectionEventArgsBase : EventArgs
    {
        public ScoreboardInterfaceType Type { get; }
        public string IpAddress { get; }

        protected ConnectionEventArgsBase(ScoreboardInterfaceType type)
        {
            Type = type;
        }

        protected ConnectionEventArgsBase(ScoreboardInterfaceType type, string ipAddress)
        {
            Type = type;
            IpAddress = ipAddress;
        }
    }
}
