/*
 * Sends ready-encoded byte buffers to a StatsD endpoint given by host and port, honouring a
 * cancellation token.
 */
using System;
using System.Threading;

namespace QuadeTra.LiveStats.Instrumentation.StatsD.Transports
{
    public interface IStatsDTransport : IDisposable
    {
        string Hostname { get; }
        int Port { get; }

        void SendBytes(byte[] buffer, CancellationToken cancellationToken);
    }
}
