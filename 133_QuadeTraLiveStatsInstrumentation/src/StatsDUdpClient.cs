/*
 * Sends StatsD command strings over UDP without blocking callers: SendToStatsD puts each string on
 * a concurrent queue and, when no sender is running, starts a long-running task that drains the
 * queue, encoding each entry as ASCII and sending it in turn. The lock-guarded senderFinished flag
 * allows one drain task at a time per instance, and send failures are logged without stopping the
 * drain.
 */
using QuadeTra.Logging;
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Instrumentation.StatsD
{
    public class StatsDUdpClient :
        IStatsDUdpClient
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<StatsDUdpClient>();
        private static readonly ThrottledLogger ThrottledLogger = new ThrottledLogger(Logger, TimeSpan.FromMinutes(10), 1);
        /// <summary>
        /// Compared with the queue count before enqueueing: at 100,000 queued entries a new metric
        /// is still accepted, at 100,001 it is dropped with a throttled warning.
        /// </summary>
        private const int QueueLimit = 100_000;
        private readonly string hostname;
        private readonly int port;
        private readonly UdpClient udpClient;
        private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private static readonly Encoding Encoding = Encoding.ASCII;
        private readonly ConcurrentQueue<string> metricQueue = new ConcurrentQueue<string>();

        /// <summary>
        /// True while no drain task is running; it starts true so the first send launches one.
        /// </summary>
        private bool senderFinished = true;
        private readonly object senderLock = new object();

        public StatsDUdpClient(string hostname, int port)
        {
            this.hostname = hostname;
            this.port = port;
            udpClient = new UdpClient();
        }

        public void SendToStatsD(string fullMetricCommand)
        {
            if (metricQueue.Count > QueueLimit)
            {
                ThrottledLogger.Warn(nameof(StatsDUdpClient), "StatsD metric queue is full. Metric discarded.");
                return;
            }

            metricQueue.Enqueue(fullMetricCommand);

            lock (senderLock)
            {
                if (senderFinished)
                {
                    senderFinished = false;
                    // LongRunning hints that a dedicated thread suits this task, since it blocks
                    // on every send.
                    Task.Factory.StartNew(SendMetrics, cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current);
                }
            }
        }

        private void SendMetrics()
        {
            while (metricQueue.TryDequeue(out var message))
            {
                var sendBuffer = Encoding.GetBytes(message);

                try
                {
                    // Waiting on each send keeps packets in queue order through the shared
                    // UdpClient; a failure surfaces from Wait and is caught below.
                    udpClient.SendAsync(sendBuffer, sendBuffer.Length, hostname, port).Wait();
                }
                catch (Exception e)
                {
                    Logger.Warn(e, "Exception on sending over UDP.");
                }
            }

            lock (senderLock)
            {
                senderFinished = true;
            }
        }

        public void Dispose()
        {
            try
            {
                cancellationTokenSource.Cancel();
                udpClient.Dispose();
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error disposing StatsDUdpClient");
            }
        }
    }

    public interface IStatsDUdpClient : IDisposable
    {
        void SendToStatsD(string fullMetricCommand);
    }
}
