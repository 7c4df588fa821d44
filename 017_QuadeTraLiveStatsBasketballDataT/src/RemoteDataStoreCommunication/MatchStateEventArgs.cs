/*
 * Event payload for IEventsProvider.MatchStarted that carries the id of the fixture the event
 * concerns.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public class MatchStateEventArgs : EventArgs
    {
        public string FixtureId { get; }
        public MatchStateEventArgs(string fixtureId) => FixtureId = fixtureId;
    }
}
