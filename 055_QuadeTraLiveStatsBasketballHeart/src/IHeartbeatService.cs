/*
 * A disposable service that can stop the heartbeat for a single fixture.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Heartbeat
{
    public interface IHeartbeatService : IDisposable
    {
        void StopHeartbeat(string fixtureId);
    }
}
