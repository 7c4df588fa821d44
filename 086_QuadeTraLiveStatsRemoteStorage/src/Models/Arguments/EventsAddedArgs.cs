/*
 * Event data carrying only a fixture id, set once at construction.
 */
using System;

namespace QuadeTra.LiveStats.RemoteStorage.Models.Arguments;

public sealed class EventsAddedArgs : EventArgs
{
    public string FixtureId { get; }

    public EventsAddedArgs(string fixtureId)
    {
        FixtureId = fixtureId;
    }
}
