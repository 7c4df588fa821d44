using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.InVenueFeed.Listeners
{
    /// <summary>
    /// Starts the in-venue feed listener again on its port after it stopped on a socket or listener
    /// error; a stop by the user or on disposal is left as it is.
    /// </summary>
    public sealed class InVenueFeedListenerReconnector : IDisposable
    {
        public static IReadOnlyCollection<InVenueFeedListenerStopReason> RestartReasons { get; } =
            new[] { InVenueFeedListenerStopReason.SocketError, InVenueFeedListenerStopReason.Error };

        private static readonly TimeSpan RestartDelay = TimeSpan.FromSeconds(2);

        private readonly IInVenueFeedListener _listener;

        public InVenueFeedListenerReconnector(IInVenueFeedListener listener)
        {
            _listener = listener;
            _listener.Stopped += OnStopped;
        }

        public void Dispose()
        {
            _listener.Stopped -= OnStopped;
        }

        private void OnStopped(object sender, InVenueFeedListenerStoppedEventArgs e)
        {
            if (!RestartReasons.Contains(e.Reason))
            {
                return;
            }

            var port = _listener.PortNumber;
            Task.Delay(RestartDelay).ContinueWith(_ => _listener.StartListenerAsync(port), TaskScheduler.Default);
        }
    }
}
