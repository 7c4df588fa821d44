/*
 * Names the fixture whose heartbeat publishing started or stopped; SportId stays null unless the
 * two-argument constructor supplies it.
 */
using System;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Models;

public class HeartbeatPublishStateEventArgs : EventArgs
{
    public string FixtureId { get; }

    public int? SportId { get; }

    public HeartbeatPublishStateEventArgs(string fixtureId)
    {
        FixtureId = fixtureId;
    }

    public HeartbeatPublishStateEventArgs(string fixtureId, int sportId) : this(fixtureId)
    {
        SportId = sportId;
    }
}
