/*
 * Runs one TCP accept loop at a time on a background task. Starting records the port and starts
 * the loop, and stopping records a reason, cancels the loop and waits for it to end. The loop
 * raises Started once the socket listens, ClientConnected for each accepted connection and Stopped
 * with the reason when it ends. It clears its own state before raising Stopped, so a subscriber
 * can start it again. The sync lock guards the task, the cancellation source and the stop reason
 * shared by these paths.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.TvFeed.Clients;
using QuadeTra.LiveStats.TvFeed;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Listeners
{
    /// <summary>
    /// Accepts TV feed (graphics) TCP connections on all local addresses and wraps each accepted
    /// socket in a client through the client builder; the new client is announced through
    /// <see cref="ClientConnected"/>.
    /// </summary>
    public sealed class AsyncTcpTvFeedListener : ITvFeedListener, IDisposable
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(AsyncTcpTvFeedListener));
        /// <summary>
        /// Turns each accepted socket into a client; if the builder throws, the loop ends with the
        /// reason Error.
        /// </summary>
        private readonly TvFeedClientBuilder clientBuilder;
        private readonly object sync = new object();
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Non-null from the moment a start is accepted until the loop has cleaned up. This is what
        /// makes a second start, or a second stop, do nothing.
        /// </summary>
        private Task listeningTask;
        /// <summary>
        /// Set by Stop before cancelling, and read by the loop when it sees the cancellation.
        /// </summary>
        private TvFeedListenerStopReason stopReason;

        public AsyncTcpTvFeedListener(TvFeedClientBuilder clientBuilder)
        {
            this.clientBuilder = clientBuilder;
        }

        public bool IsListening { get; private set; }
        public int PortNumber { get; private set; }
        public bool StartAttempted { get; private set; }

        public event EventHandler Started;
        public event EventHandler<TvFeedListenerStoppedEventArgs> Stopped;
        public event EventHandler<TvFeedClientEventArgs> ClientConnected;

        /// <summary>
        /// Calling again while listening does nothing.
        /// </summary>
        public void StartListenerAsync(int portNumber)
        {
            lock (sync)
            {
                if (listeningTask != null)
                    return;

                // StartAttempted stays true from the first start on, even after the listener
                // stops.
                StartAttempted = true;
                PortNumber = portNumber;
                // Reset for each run, so a reason from an earlier stop does not carry over.
                stopReason = TvFeedListenerStopReason.Unspecified;
                cancellationTokenSource = new CancellationTokenSource();
                var token = cancellationTokenSource.Token;
                listeningTask = Task.Run(() => ListenAsync(portNumber, token));
            }
        }

        public void StopListener()
        {
            Stop(TvFeedListenerStopReason.User);
        }

        public void Dispose()
        {
            Stop(TvFeedListenerStopReason.Disposing);
        }

        private void Stop(TvFeedListenerStopReason reason)
        {
            Task task;
            lock (sync)
            {
                if (listeningTask == null)
                    return;

                // Recorded before Cancel, so the loop reports User or Disposing rather than an
                // older reason.
                stopReason = reason;
                cancellationTokenSource.Cancel();
                task = listeningTask;
            }

            // Waits outside the lock because the loop's cleanup takes the same lock, and waiting
            // inside would deadlock. Stopped is raised inside the awaited task, so Stop returns
            // only after its subscribers have run.
            try
            {
                task.Wait();
            }
            catch (AggregateException e)
            {
                Logger.Error(e, "Error while stopping the TV feed listener.");
            }
        }

        private async Task ListenAsync(int portNumber, CancellationToken cancellationToken)
        {
            // Stays Error for any failure other than cancellation or a socket error.
            var reason = TvFeedListenerStopReason.Error;
            var listener = new TcpListener(IPAddress.Any, portNumber);
            try
            {
                // A port already in use fails here with a SocketException. The loop then ends with
                // SocketError and IsListening stays false.
                listener.Start();
                IsListening = true;
                Logger.Notice("TV feed listener started on port {0}.", portNumber);
                InvokeEvent(() => Started?.Invoke(this, EventArgs.Empty), nameof(Started));

                while (true)
                {
                    var socket = await listener.AcceptSocketAsync(cancellationToken).ConfigureAwait(false);
                    Logger.Debug("Accepted TV feed connection from {0}.", socket.RemoteEndPoint);
                    var client = clientBuilder(socket);
                    InvokeEvent(() => ClientConnected?.Invoke(this, new TvFeedClientEventArgs(client)), nameof(ClientConnected));
                }
            }
            catch (OperationCanceledException)
            {
                // Cancelling the accept during a stop lands here, and the reason is the one Stop
                // recorded.
                reason = stopReason;
            }
            catch (SocketException e)
            {
                Logger.Error(e, "Socket error in the TV feed listener.");
                reason = TvFeedListenerStopReason.SocketError;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error in the TV feed listener.");
            }
            finally
            {
                listener.Stop();
                IsListening = false;
                lock (sync)
                {
                    // Disposed under the lock, so Stop cannot cancel a source while it is being
                    // disposed. listeningTask is cleared before Stopped is raised, so a handler
                    // may call StartListenerAsync at once.
                    cancellationTokenSource.Dispose();
                    cancellationTokenSource = null;
                    listeningTask = null;
                }
            }

            Logger.Notice("TV feed listener stopped: {0}.", reason);
            InvokeEvent(() => Stopped?.Invoke(this, new TvFeedListenerStoppedEventArgs(reason)), nameof(Stopped));
        }

        private static void InvokeEvent(Action invoke, string eventName)
        {
            // A throwing subscriber is logged and does not stop the listener.
            try
            {
                invoke();
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error while invoking {eventName}");
            }
        }
    }
}
