using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Listeners
{
    /// <summary>
    /// Starts the TV feed listener again on its port after it stopped on a socket or listener
    /// error; a stop by the user or on disposal is left as it is.
    /// </summary>
    public sealed class TvFeedListenerReconnector : IDisposable
    {
        public static IReadOnlyCollection<TvFeedListenerStopReason> RestartReasons { get; } =
            new[] { TvFeedListenerStopReason.SocketError, TvFeedListenerStopReason.Error };

        private static readonly TimeSpan RestartDelay = TimeSpan.FromSeconds(2);

        private readonly ITvFeedListener _listener;

        public TvFeedListenerReconnector(ITvFeedListener listener)
        {
            _listener = listener;
            _listener.Stopped += OnStopped;
        }

        public void Dispose()
        {
            _listener.Stopped -= OnStopped;
        }

        private void OnStopped(object sender, TvFeedListenerStoppedEventArgs e)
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
