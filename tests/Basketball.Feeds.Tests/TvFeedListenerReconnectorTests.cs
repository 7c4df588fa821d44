/*
 * Checks that TvFeedListenerReconnector restarts a listener after a socket-error stop but not
 * after a user stop. The local Listener raises Stopped on demand, counts StartListenerAsync calls,
 * and completes Restarted with the port it was given. The test stops once for each reason, waits
 * for the restart, then waits half a second more so that a late second restart would show in
 * StartCount.
 */
using QuadeTra.LiveStats.Basketball.TvFeed.Listeners;
using QuadeTra.LiveStats.TvFeed;
using Xunit;

namespace Basketball.Feeds.Tests;

public class TvFeedListenerReconnectorTests
{
    [Fact]
    public async Task Restarts_the_listener_on_its_port_after_a_socket_error_but_not_after_a_user_stop()
    {
        var listener = new Listener { PortNumber = 7677 };
        using var reconnector = new TvFeedListenerReconnector(listener);

        listener.Stop(TvFeedListenerStopReason.User);
        listener.Stop(TvFeedListenerStopReason.SocketError);

        // The ten-second limit makes the test fail rather than hang if no restart happens.
        Assert.Equal(7677, await listener.Restarted.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        await Task.Delay(500);
        Assert.Equal(1, listener.StartCount);
    }

    private sealed class Listener : ITvFeedListener
    {
        public TaskCompletionSource<int> Restarted { get; } = new();
        public int StartCount;
        public int PortNumber { get; set; }
        public bool StartAttempted => StartCount > 0;
        public bool IsListening => false;
        public event EventHandler Started { add { } remove { } }
        public event EventHandler<TvFeedListenerStoppedEventArgs> Stopped;
        public event EventHandler<TvFeedClientEventArgs> ClientConnected { add { } remove { } }

        public void Stop(TvFeedListenerStopReason reason) => Stopped?.Invoke(this, new TvFeedListenerStoppedEventArgs(reason));

        public void StartListenerAsync(int portNumber)
        {
            // Interlocked, because the reconnector may call this from a thread other than the
            // test's.
            Interlocked.Increment(ref StartCount);
            Restarted.TrySetResult(portNumber);
        }

        public void StopListener() { }
    }
}
