/*
 * Event data carrying only the id of the fixture whose events were added.
 */
using System;

namespace QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;

public class EventsAddedEventArgs : System.EventArgs
{
    public string FixtureId { get; }

    public EventsAddedEventArgs(string fixtureId)
    {
        FixtureId = fixtureId;
    }
}
