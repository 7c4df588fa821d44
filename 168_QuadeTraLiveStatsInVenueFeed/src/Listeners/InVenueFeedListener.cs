/*
 * Runs one TCP accept loop at a time on a background task. Each accepted socket becomes a client,
 * and events are raised for the start, the stop and each connection. Start and stop share a lock
 * over the cancellation source and the running task. Start creates both only when no loop runs.
 * Stop records its reason, cancels and waits for the loop. The loop's finally block clears both
 * fields, so a later start can run. Errors that end the loop report SocketError or Error instead
 * of the stored reason.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.InVenueFeed.Listeners
{
    /// <summary>
    /// Accepts in-venue feed TCP connections on all local addresses and hands each accepted socket to
    /// the client factory; the new client is announced through <see cref="ClientConnected"/>.
    /// </summary>
    public sealed class InVenueFeedListener : IInVenueFeedListener, IDisposable
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(InVenueFeedListener));
        private readonly IInVenueFeedStateService _inVenueFeedStateService;
        private readonly IInVenueFeedClientFactory _clientFactory;
        private readonly int _backlog;
        private readonly object _sync = new object();
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Not null while a loop runs or is still finishing. It is guarded by _sync and serves as
        /// the is-running check for both start and stop.
        /// </summary>
        private Task _listeningTask;
        /// <summary>
        /// Written by Stop under the lock before it cancels. The loop reads it after cancellation,
        /// so Stopped reports who asked for the stop.
        /// </summary>
        private InVenueFeedListenerStopReason _stopReason;

        /// <param name="clientFactory">Wraps each accepted socket in a client.</param>
        /// <param name="backlog">The most pending connections the socket queues.</param>
        public InVenueFeedListener(IInVenueFeedClientFactory clientFactory, int backlog)
        {
            _clientFactory = clientFactory;
            _backlog = backlog;
        }

        /// <summary>
        /// Also stops listening when the state service reports the in-venue feed stopped.
        /// </summary>
        public InVenueFeedListener(IInVenueFeedStateService inVenueFeedStateService, IInVenueFeedClientFactory clientFactory, int backlog)
            : this(clientFactory, backlog)
        {
            _inVenueFeedStateService = inVenueFeedStateService;
            // The handler stops the listener with reason User. Dispose removes the subscription.
            _inVenueFeedStateService.InVenueFeedStopped += InVenueFeedStateServiceOnInVenueFeedStopped;
        }

        public bool IsListening { get; private set; }
        public int PortNumber { get; private set; }
        /// <summary>
        /// Set by every start that gets past the running check, and never reset by this class.
        /// </summary>
        public bool StartAttempted { get; private set; }

        public event EventHandler Started;
        public event EventHandler<InVenueFeedListenerStoppedEventArgs> Stopped;
        public event EventHandler<InVenueFeedClientEventArgs> ClientConnected;

        /// <summary>
        /// Calling again while listening does nothing.
        /// </summary>
        public void StartListenerAsync(int portNumber)
        {
            lock (_sync)
            {
                // While a loop is running or still finishing, this call does nothing. A start on
                // another port is then ignored and PortNumber keeps its old value.
                if (_listeningTask != null)
                {
                    return;
                }

                StartAttempted = true;
                PortNumber = portNumber;
                // Clears the previous run's reason. Stop overwrites it before cancelling.
                _stopReason = InVenueFeedListenerStopReason.Unspecified;
                _cancellationTokenSource = new CancellationTokenSource();
                var token = _cancellationTokenSource.Token;
                // Returns at once, and the port is bound later on a pool thread. A bind failure
                // therefore never throws here; it shows up only as a Stopped event.
                _listeningTask = Task.Run(() => ListenAsync(portNumber, token));
            }
        }

        public void StopListener()
        {
            Stop(InVenueFeedListenerStopReason.User);
        }

        public void Dispose()
        {
            if (_inVenueFeedStateService != null)
            {
                _inVenueFeedStateService.InVenueFeedStopped -= InVenueFeedStateServiceOnInVenueFeedStopped;
            }
            Stop(InVenueFeedListenerStopReason.Disposing);
        }

        private void Stop(InVenueFeedListenerStopReason reason)
        {
            Task listeningTask;
            lock (_sync)
            {
                if (_listeningTask == null)
                {
                    return;
                }

                // Must be set before Cancel, so the loop's cancellation handler reads this reason
                // rather than Unspecified.
                _stopReason = reason;
                _cancellationTokenSource.Cancel();
                // Copied so the wait happens outside the lock. The loop's finally block takes the
                // same lock, so waiting inside it would never end.
                listeningTask = _listeningTask;
            }

            try
            {
                listeningTask.Wait();
            }
            catch (AggregateException ex)
            {
                _logger.Error(ex, "Error while stopping the in-venue feed listener.");
            }
        }

        private async Task ListenAsync(int portNumber, CancellationToken cancellationToken)
        {
            // Stays Error for any unexpected exception. The catch blocks below replace it for
            // cancellation and for socket errors.
            var reason = InVenueFeedListenerStopReason.Error;
            var listener = new TcpListener(IPAddress.Any, portNumber);
            try
            {
                // Binds and listens. A port that is already in use throws SocketException, which
                // ends the run with reason SocketError.
                listener.Start(_backlog);
                IsListening = true;
                _logger.Notice("In-venue feed listener started on port {0}.", portNumber);
                InvokeEvent(() => Started?.Invoke(this, EventArgs.Empty), nameof(Started));

                while (true)
                {
                    // Cancelling the token ends this wait with OperationCanceledException.
                    var socket = await listener.AcceptSocketAsync(cancellationToken).ConfigureAwait(false);
                    _logger.Debug("Accepted in-venue feed connection from {0}.", socket.RemoteEndPoint);
                    // The client is created and announced on the loop's own thread, so the next
                    // accept waits until the ClientConnected handlers return.
                    var client = _clientFactory.CreateInVenueFeedClient(socket);
                    InvokeEvent(() => ClientConnected?.Invoke(this, new InVenueFeedClientEventArgs(client)), nameof(ClientConnected));
                }
            }
            catch (OperationCanceledException)
            {
                reason = _stopReason;
            }
            catch (SocketException ex)
            {
                _logger.Error(ex, "Socket error in the in-venue feed listener.");
                reason = InVenueFeedListenerStopReason.SocketError;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error in the in-venue feed listener.");
            }
            finally
            {
                // Runs on every exit path and frees the port before the state is cleared, so a
                // restart can bind it again.
                listener.Stop();
                IsListening = false;
                lock (_sync)
                {
                    // After this block, StartListenerAsync accepts a new start. Stopped is raised
                    // only afterwards, so a handler that restarts the listener is not ignored.
                    _cancellationTokenSource.Dispose();
                    _cancellationTokenSource = null;
                    _listeningTask = null;
                }
            }

            _logger.Notice("In-venue feed listener stopped: {0}.", reason);
            InvokeEvent(() => Stopped?.Invoke(this, new InVenueFeedListenerStoppedEventArgs(reason)), nameof(Stopped));
        }

        private static void InvokeEvent(Action invoke, string eventName)
        {
            // A throwing subscriber is logged and does not stop the listener.
            try
            {
                invoke();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Error while invoking {eventName}");
            }
        }

        /// <summary>
        /// Runs on the state service's thread, which blocks until the loop has stopped.
        /// </summary>
        private void InVenueFeedStateServiceOnInVenueFeedStopped(object sender, InVenueFeedStateEventArgs args)
        {
            StopListener();
        }
    }
}
