/*
 * Batches queued StatsD commands into packets of at most 512 characters, joined by newlines, and
 * hands each packet to the transport from one background task. Callers on any thread enqueue
 * through SendToStatsD, which also signals an auto-reset event. Start must run once to launch
 * SendMetrics. That loop drains the queue, packs commands and sends them; when there is nothing to
 * send it sleeps until it is signalled, cancelled or 500 ms pass. Dispose cancels the token that
 * stops the loop, then disposes the event, the token source and the transport.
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
    internal class QueueingSingleThreadMultilineStatsDClient : IStatsDClient, IDisposable
    {
        /// <summary>
        /// Once more than 100,000 commands are waiting, new ones are dropped, with a warning logged
        /// at most once a minute.
        /// </summary>
        private const int QueueLimit = 100 * 1000;
        private static readonly ILogger Logger = LoggerManager.GetLogger<QueueingSingleThreadMultilineStatsDClient>();
        private static readonly ThrottledLogger ThrottledLogger = new ThrottledLogger(Logger, TimeSpan.FromMinutes(1), 1);
        private static readonly Encoding Encoding = Encoding.ASCII;
        /// <summary>
        /// Upper bound on a packet's length, counting the newline separators between commands.
        /// </summary>
        public const int MaxUdpPacketSize = 512;
        public const string MessageSeparator = "\n";
        private static readonly int MessageSeparatorLength = Encoding.GetByteCount(MessageSeparator);
        private static readonly TimeSpan ForcedCheckInterval = TimeSpan.FromMilliseconds(500);
        private readonly IStatsDTransport transport;

        /// <summary>
        /// Null until Start runs; Start checks it to reject a second call.
        /// </summary>
        internal Task SenderTask;

        private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private readonly ConcurrentQueue<string> metricQueue = new ConcurrentQueue<string>();
        private readonly AutoResetEvent messageEnqueuedEvent = new AutoResetEvent(false);

        public QueueingSingleThreadMultilineStatsDClient(IStatsDTransport transport)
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

            // LongRunning suits a loop that blocks between sends. Passing the token means a task
            // that is cancelled before it starts never runs.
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
                    "MetricQueueFull",
                    $"StatsD metric queue is full. Metric discarded.");
                return;
            }
            metricQueue.Enqueue(fullMetricCommand);
            messageEnqueuedEvent.Set();
        }

        private void SendMetrics()
        {
            var cancellationToken = cancellationTokenSource.Token;
            var waitHandles = new[] { cancellationToken.WaitHandle, messageEnqueuedEvent };

            // Holds a dequeued command that did not fit into the previous packet, so it leads the
            // next packet instead of being lost.
            string nextMessage = String.Empty;

            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // TryDequeue sets nextMessage to null when the queue is empty, so this turns
                    // that case into an empty starting packet.
                    string currentMessage = nextMessage ?? String.Empty;

                    while (this.metricQueue.TryDequeue(out nextMessage))
                    {
                        // Example: a 300-character packet and a 250-character command give 300 + 1
                        // + 250 = 551 > 512, so the packet goes out and the command starts the
                        // next one. A command longer than 512 never fits beside anything and goes
                        // out alone on a later pass.
                        if (currentMessage.Length + MessageSeparatorLength + nextMessage.Length > MaxUdpPacketSize)
                        {
                            break;
                        }
                        if (currentMessage.Length > 0)
                        { 
                            //multiline metric
                            currentMessage = currentMessage + MessageSeparator + nextMessage;
                        }
                        else
                        {
                            //first metric in message
                            currentMessage = nextMessage;
                        }
                        // Clears the carried command so that one already added is not repeated at
                        // the start of the next packet.
                        nextMessage = String.Empty;
                    }
                    if (currentMessage.Length > 0)
                    {
                        SendMessage(currentMessage, cancellationToken);
                    }
                    else
                    {
                        // Wakes on a new enqueue or on cancellation; the 500 ms timeout makes the
                        // loop check the queue again even without a signal.
                        WaitHandle.WaitAny(waitHandles, ForcedCheckInterval);
                    }
                }
                catch (Exception error)
                {
                    // The loop keeps running after an error, and the packet whose send failed is
                    // not retried.
                    ThrottledLogger.Warn(
                        "SendError",
                        error,
                        $"Exception on sending over UDP.");
                }
            }
        }

        private void SendMessage(string metricMessage, CancellationToken cancellationToken)
        {
            var buffer = Encoding.GetBytes(metricMessage);
            this.transport.SendBytes(buffer, cancellationToken);
        }

        public void Dispose()
        {
            // A second Dispose makes Cancel on the already disposed token source throw
            // ObjectDisposedException, which is ignored here; any other error is logged.
            try
            {
                // Cancelling first ends the send loop and wakes it through the token's wait
                // handle.
                cancellationTokenSource.Cancel();
                messageEnqueuedEvent.Dispose();
                cancellationTokenSource.Dispose();
                transport.Dispose();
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
