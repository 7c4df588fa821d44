/*
 * Defines the contract for sending one formatted StatsD command string; implementations are also
 * disposable.
 */
using System;

namespace QuadeTra.LiveStats.Instrumentation.StatsD.Clients
{
    public interface IStatsDClient : IDisposable
    {
        void SendToStatsD(string fullMetricCommand);
    }
}
