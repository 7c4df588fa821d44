/*
 * Event payload that only names the fixture whose events were added.
 */
using System;

namespace QuadeTra.LiveStats.RemoteStorage.Services;

public sealed class EventsAddedArgs : EventArgs
{
    public EventsAddedArgs(string fixtureId)
    {
        FixtureId = fixtureId;
    }

    public string FixtureId { get; }
}
