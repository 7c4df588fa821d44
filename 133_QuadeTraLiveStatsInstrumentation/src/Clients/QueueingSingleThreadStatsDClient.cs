/*
 * Sends each queued StatsD command as its own packet from one background task. SendToStatsD
 * enqueues a command and signals an auto-reset event, and it can be called from any thread. Start
 * must be called once to launch SendMetrics. That loop dequeues one command at a time,
 * ASCII-encodes it and hands it to the transport; when the queue is empty it blocks, with no
 * timeout, until the event or cancellation fires. Dispose cancels the loop and releases the event,
 * the token source and the transport.
 */
using QuadeTra.LiveStats.Instrumentation.StatsD.Transports;
using QuadeTra.Logging;
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Instrumentation.StatsD.Clients
{
    internal class QueueingSingleThreadStatsDClient : IStatsDClient, IDisposable
    {
        /// <summary>
        /// Beyond 100,000 waiting commands, new ones are dropped with a throttled warning.
        /// </summary>
        private const int QueueLimit = 100 * 1000;
        private static readonly ILogger Logger = LoggerManager.GetLogger<QueueingSingleThreadStatsDClient>();
        private static readonly ThrottledLogger ThrottledLogger = new ThrottledLogger(Logger, TimeSpan.FromMinutes(1), 1);
        private static readonly Encoding Encoding = Encoding.ASCII;
        private readonly IStatsDTransport transport;

        internal Task SenderTask;

        private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private readonly ConcurrentQueue<string> metricQueue = new ConcurrentQueue<string>();
        private readonly AutoResetEvent messageEnqueuedEvent = new AutoResetEvent(false);

        public QueueingSingleThreadStatsDClient(IStatsDTransport transport)
        {
            this.transport = transport;
        }

        public void Start()
        {
            if (this.SenderTask != null)
            {
                throw new InvalidOperationException("Already started");
            }
            if (this.cancellationTokenSource.IsCancellationRequested)
            {
                throw new InvalidOperationException("Already stopped");
            }

            // A token that is already cancelled keeps the task from ever running; LongRunning
            // suits a loop that blocks.
            this.SenderTask = Task.Factory.StartNew(
                this.SendMetrics,
                this.cancellationTokenSource.Token,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Current);
        }

        public void SendToStatsD(string fullMetricCommand)
        {
            if (this.metricQueue.Count > QueueLimit)
            {
                ThrottledLogger.Warn(
                    nameof(QueueingSingleThreadStatsDClient),
                    $"StatsD metric queue is full. Metric discarded.");
                return;
            }
            this.metricQueue.Enqueue(fullMetricCommand);
            this.messageEnqueuedEvent.Set();
        }

        private void SendMetrics()
        {
            var cancellationToken = this.cancellationTokenSource.Token;
            var waitHandles = new[] { cancellationToken.WaitHandle, this.messageEnqueuedEvent };

            while (!cancellationToken.IsCancellationRequested)
            {
                try
                { 
                    if (this.metricQueue.TryDequeue(out string message))
                    {
                        var buffer = Encoding.GetBytes(message);
                        this.transport.SendBytes(buffer, cancellationToken);
                    }
                    else
                    {
                        // Enqueue sets the event after adding a command. A command added while
                        // this thread sits between TryDequeue and the wait therefore leaves the
                        // event set, and the wait returns at once.
                        WaitHandle.WaitAny(waitHandles);
                    }
                }
                catch(Exception ex)
                {
                    // Every failure is logged, without throttling, and the command that failed is
                    // dropped.
                    Logger.Warn(ex, $"Exception on sending over UDP.");
                }
            }
        }

        public void Dispose()
        {
            // Cancel on a token source that is already disposed throws ObjectDisposedException, so
            // a repeated Dispose ends quietly.
            try
            {
                this.cancellationTokenSource.Cancel();
                this.messageEnqueuedEvent.Dispose();
                this.cancellationTokenSource.Dispose();
                this.transport.Dispose();
            }
            catch (ObjectDisposedException)
            {

            }
            catch (Exception error)
            {
                Logger.Error(error, $"Error disposing {nameof(QueueingSingleThreadStatsDClient)}");
            }
        }
    }
}
