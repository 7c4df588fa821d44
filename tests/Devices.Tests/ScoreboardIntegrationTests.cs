/*
 * Checks the basketball scoreboard model activator that parses raw frames, and two interface
 * controllers that sit between a reader and the application. A hand-driven Reader raises
 * Connected, Disconnected and ScoreboardUpdated on demand and counts Start calls. This lets each
 * test script the order of reader events, then watch the controller's status, forwarded events,
 * cancellation and reconnects.
 */
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator.Sports;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;
using Xunit;
using Output = QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;
using FixtureControllers = QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;

namespace Devices.Tests;

public class ScoreboardIntegrationTests
{
    private static readonly BasketballScoreboardModelActivator Activator = new();

    [Fact]
    public void ActivatesABasketballModelFromAFrame()
    {
        // A clock status of 'R' reads as running and a shot clock status of 'S' reads as stopped.
        // The other values come from the frame's defaults.
        var model = Activator.CreateInstance(Frames.Basketball(clockStatus: 'R', shotClockStatus: 'S'));

        Assert.Equal(3, model.PeriodNumber);
        Assert.Equal(45, model.HomeTeamScore);
        Assert.Equal(38, model.AwayTeamScore);
        Assert.Equal(new TimeSpan(0, 12, 34), model.Clock);
        Assert.True(model.IsClockRunning);
        Assert.False(model.IsShotClockRunning);
    }

    [Theory]
    [InlineData("1234", ':', 's', 754000)] // minutes and seconds; the status in any case
    [InlineData("0934", '.', 'S', 9340)] // seconds and hundredths
    [InlineData("093 ", '.', 'S', 9300)] // seconds and tenths
    public void ReadsTheClockInEachMode(string clock, char mode, char status, int milliseconds)
    {
        // "1234" with ':' is 12 min 34 s, or 754000 ms. "0934" with '.' is 9.34 s, or 9340 ms.
        // "093 " with a trailing space is 9.3 s, or 9300 ms. Lowercase 's' and uppercase 'S' both
        // read as stopped, and the shot clock status left at its default reads as null.
        var model = Activator.CreateInstance(Frames.Basketball(clock, mode, status));

        Assert.Equal(TimeSpan.FromMilliseconds(milliseconds), model.Clock);
        Assert.False(model.IsClockRunning);
        Assert.Null(model.IsShotClockRunning);
    }

    [Theory]
    [InlineData('X', ' ')] // no clock status
    [InlineData('R', 'r')] // the shot clock status is case-sensitive
    public void RejectsAnInvalidStatus(char clockStatus, char shotClockStatus)
    {
        // An unknown clock status, or a lowercase shot clock status, throws
        // ModelValidationException.
        Assert.Throws<ModelValidationException>(() => Activator.CreateInstance(Frames.Basketball(clockStatus: clockStatus, shotClockStatus: shotClockStatus)));
    }

    [Fact]
    public void RejectsAShortFrame()
    {
        // Cutting the frame to its first 100 characters is enough for it to be rejected.
        Assert.Throws<ModelValidationException>(() => Activator.CreateInstance(Frames.Basketball()[..100]));
    }

    // Drives the controller as a reader would: the readers themselves open their sockets with
    // options that this sandbox does not support.
    private sealed class Reader : Output.IScoreboardReader<BasketballScoreboardModel>
    {
        public event EventHandler<EventArgs> Connected;
        public event EventHandler<EventArgs> Disconnected;
        public event EventHandler<Output.ScoreboardUpdatedEventArgs<BasketballScoreboardModel>> ScoreboardUpdated;
        public CancellationToken Token;
        /// <summary>
        /// Start may be called again by a background reconnect. The count is therefore kept with
        /// Interlocked and read with Volatile.Read.
        /// </summary>
        public int Starts;
        public Task Start(CancellationToken token)
        {
            Token = token;
            Interlocked.Increment(ref Starts);
            return Task.CompletedTask;
        }
        public void Connect() => Connected?.Invoke(this, EventArgs.Empty);
        public void Disconnect() => Disconnected?.Invoke(this, EventArgs.Empty);
        /// <summary>
        /// Builds the model with the same activator the tests check above, so the controller
        /// receives real parsed frames.
        /// </summary>
        public void Update(string frame) => ScoreboardUpdated?.Invoke(this, new Output.ScoreboardUpdatedEventArgs<BasketballScoreboardModel> { Scoreboard = Activator.CreateInstance(frame) });
    }

    [Fact]
    public void ControllerPassesOnAReadersConnectionAndUpdates()
    {
        var reader = new Reader();
        using var controller = new ScoreboardInterfaceController<BasketballScoreboardModel>();
        var connected = new List<ConnectedEventArgs>();
        var disconnected = new List<DisconnectedEventArgs>();
        var updates = new List<BasketballScoreboardModel>();
        controller.Connected += (_, e) => connected.Add(e);
        controller.Disconnected += (_, e) => disconnected.Add(e);
        controller.ScoreboardUpdated += (_, e) => updates.Add(e.Scoreboard);
        // The host given in the settings comes back in the Connected and Disconnected event args.
        controller.SetScoreboardReader(reader, new ZalviMexNetworkScoreboardReaderSettings("scorehub.local", 1402));

        controller.Connect();
        // The controller stays Connecting until the reader itself raises Connected.
        Assert.Equal(ConnectionStatus.Connecting, controller.ConnectionStatus);
        reader.Connect();
        reader.Update(Frames.Basketball(clock: "0500"));

        Assert.Equal(ConnectionStatus.Connected, controller.ConnectionStatus);
        var args = Assert.Single(connected);
        Assert.Equal((ScoreboardInterfaceType.ZalviMexNetwork, "scorehub.local"), (args.Type, args.IpAddress));
        Assert.Equal(TimeSpan.FromMinutes(5), Assert.Single(updates).Clock);

        // After a user-forced disconnect, the start token is cancelled, one Disconnected event is
        // raised, and a later reader update isn't forwarded.
        controller.Disconnect(DisconnectingReason.UserForced);
        reader.Disconnect();
        reader.Update(Frames.Basketball());

        Assert.True(reader.Token.IsCancellationRequested);
        Assert.Equal(ConnectionStatus.Disconnected, controller.ConnectionStatus);
        Assert.Equal("scorehub.local", Assert.Single(disconnected).IpAddress);
        Assert.Single(updates);
    }

    [Fact]
    public void ControllerReconnectsAfterADropInASessionConnectedAgainByTheUser()
    {
        var reader = new Reader();
        using var controller = new ScoreboardInterfaceController<BasketballScoreboardModel>();
        controller.SetScoreboardReader(reader, new ZalviMexNetworkScoreboardReaderSettings("scorehub.local", 1402));
        controller.Connect();
        reader.Disconnect();
        controller.Disconnect(DisconnectingReason.UserForced);
        controller.Connect();

        reader.Disconnect();

        // The test waits up to ten seconds for three Start calls across two Connect calls and two
        // drops. The drop after the user connected again must still lead to a new Start.
        Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref reader.Starts) == 3, TimeSpan.FromSeconds(10)));
    }

    [Fact]
    public void FixtureControllerReportsADropWhileItReconnects()
    {
        var reader = new Reader();
        using var controller = new FixtureControllers.ScoreboardInterfaceController<BasketballScoreboardModel>();
        var statuses = new List<ConnectionStatus>();
        controller.ConnectionStatusChanged += (_, e) => statuses.Add(e.ConnectionStatus);
        // The fixture controller is keyed by a fixture id, here "f1", and takes the interface type
        // in its settings.
        controller.SetScoreboardReader("f1", reader, new ScoreboardReaderSettings(ScoreboardInterfaceType.ZalviMexNetwork, "scorehub.local", 1402, null, null, 1));
        controller.Connect();
        reader.Connect();

        reader.Disconnect();

        Assert.Equal(ConnectionStatus.Disconnected, controller.ConnectionStatus);
        // The drop is reported right away as Disconnected, so the status history is exactly
        // Connecting, Connected, Disconnected.
        Assert.Equal([ConnectionStatus.Connecting, ConnectionStatus.Connected, ConnectionStatus.Disconnected], statuses);
    }
}
