/*
 * Carries one re-streaming status change from the service to its listeners: the fixture it
 * concerns, which is null for run-wide Started and Finished events, the new state, and an optional
 * message.
 */
using System;
using QuadeTra.LiveStats.Publish;

namespace QuadeTra.LiveStats.Football.Hubs.ReStreaming
{
    public class ReStreamStatusChangedEventArgs : EventArgs
    {
        public readonly string FixtureId;
        public readonly ReStreamState State;
        public readonly string Message;

        public ReStreamStatusChangedEventArgs(string fixtureId, ReStreamState state, string message = null)
        {
            FixtureId = fixtureId;
            State = state;
            Message = message;
        }
    }

}
