/*
 * Carries a fixture id and its Alive or Lost state from a heartbeat producer's state loop to
 * subscribers.
 */
using System;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Models;

public class HeartbeatStateEventArgs : EventArgs
{
    public string FixtureId { get; }

    public HeartbeatState HeartbeatState { get; }

    public HeartbeatStateEventArgs(string fixtureId, HeartbeatState heartbeatState)
    {
        FixtureId = fixtureId;
        HeartbeatState = heartbeatState;
    }
}
