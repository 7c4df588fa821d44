/*
 * Describes why the reader is disconnecting; Reason is fixed at construction, while Message can be
 * replaced later.
 */
using System;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Reader.Events
{
    public sealed class DisconnectingEventArgs : EventArgs
    {
        public DisconnectingReason Reason { get; }
        public string Message { get; set; }

        /// <summary>
        /// Uses an empty message, as the reader does for disconnects triggered by token
        /// cancellation.
        /// </summary>
        public DisconnectingEventArgs(DisconnectingReason reason)
            : this(reason, string.Empty)
        {
        }

        public DisconnectingEventArgs(DisconnectingReason reason, string message)
        {
            Reason = reason;
            Message = message;
        }
    }
}
