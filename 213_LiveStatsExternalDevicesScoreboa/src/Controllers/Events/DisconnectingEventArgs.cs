/*
 * Event data for Disconnecting, carrying the reason. The controller builds it in
 * Disconnect(reason) before it cancels the reader's token.
 */
using System;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events
{
    public class DisconnectingEventArgs : EventArgs
    {
        public DisconnectingReason Reason { get; }

        public DisconnectingEventArgs(DisconnectingReason reason)
        {
            Reason = reason;
        }
    }
}
