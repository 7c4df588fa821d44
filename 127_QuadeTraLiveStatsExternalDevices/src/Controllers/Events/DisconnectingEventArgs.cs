/*
 * Carries the fixture ID and reason for a scoreboard disconnection to Disconnecting handlers, with
 * an optional message.
 */
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events
{
    public sealed class DisconnectingEventArgs : EventArgs
    {
        public string FixtureId { get; }
        public DisconnectingReason Reason { get; }
        /// <summary>
        /// Only settable member, so the message can still be filled in after construction.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Chains to the full constructor with an empty message, so this path never leaves Message
        /// null.
        /// </summary>
        public DisconnectingEventArgs(string fixtureId, DisconnectingReason reason)
            : this(fixtureId, reason, string.Empty)
        { }

        public DisconnectingEventArgs(string fixtureId, DisconnectingReason reason, string message)
        {
            FixtureId = fixtureId;
            Reason = reason;
            Message = message;
        }
    }
}
