/*
 * A handle for a pending delayed action that can be cancelled and disposed.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Heartbeat
{
    public interface IHeartbeatScheduler : IDisposable
    {
        void Cancel();
    }
}
