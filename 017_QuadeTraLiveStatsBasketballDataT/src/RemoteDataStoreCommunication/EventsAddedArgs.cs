/*
 * Event payload that names, by fixture id, the fixture whose events were added.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public class EventsAddedArgs : EventArgs
    {
        public string FixtureId { get; }
        public EventsAddedArgs(string fixtureId) => FixtureId = fixtureId;
    }
}
