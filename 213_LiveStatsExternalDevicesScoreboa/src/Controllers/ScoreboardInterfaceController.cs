/*
 * Wraps a scoreboard reader with connection state, event forwarding and automatic reconnection.
 * SetScoreboardReader disconnects and unbinds any previous reader, then subscribes to the new one.
 * Connect must be called after that, and it throws if no reader is set. Reader events drive the
 * state: Connected resets the backoff and stops any reconnect schedule, while Disconnected raises
 * the public event and, unless a disconnect was requested, starts a throttled reconnect schedule.
 * The shouldReconnect flag is shared by all these paths: Connect sets it, Disconnect clears it,
 * and while it is false neither Connected nor updates are forwarded.
 */
using System;
using System.Threading;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;
using QuadeTra.LiveStats.Utils.Throttling;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Exceptions;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;
using LiveStats.ExternalDevices.ScoreboardIntegration.Reader;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers
{
    public interface IScoreboardInterfaceController<T> : IScoreboardInterfaceReader<T> where T : ScoreboardModelBase
    {
        void SetScoreboardReader(IScoreboardModelActivator<T> activator,
            ZalviMexScoreboardReaderSettings scoreboardReaderSettings);

        void SetScoreboardReader(IScoreboardReader<T> scoreboardReader,
            ScoreboardReaderSettingsBase scoreboardReaderSettings);

        void Connect();

        ScoreboardReaderSettingsBase CurrentScoreboardReaderSettings { get; }
    }

    public class ScoreboardInterfaceController<T> : IScoreboardInterfaceController<T> where T : ScoreboardModelBase
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<ScoreboardInterfaceController<T>>();

        /// <summary>
        /// Retry backoff. It is reset on each reader connect and incremented on each reader
        /// disconnect and after each reconnect attempt; the delays it yields come from this
        /// configuration.
        /// </summary>
        private readonly ThrottlingDelayCalculator throttlingDelayCalculator = ThrottlingDelayCalculatorFactory.Configurable(
            new ThrottlingDelayCalculatorConfiguration(1.Seconds(), new[]
            {
                new DelayConfiguration(5, 5.Seconds()),
                new DelayConfiguration(30, 10.Seconds())
            }));

        private IScoreboardReader<T> scoreboardReader;
        /// <summary>
        /// Created anew by each Connect and cancelled by Disconnect, which is how a running reader
        /// is told to stop.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Pending reconnect schedule; a non-null value means one is running. It is disposed when a
        /// connection succeeds, when the reader changes and when a disconnect is requested.
        /// </summary>
        private IntervalAction reconnectTask;
        /// <summary>
        /// True between Connect and the next Disconnect. It decides whether Connected and updates
        /// are forwarded and whether a lost connection is retried.
        /// </summary>
        private bool shouldReconnect;

        public event EventHandler<Events.ScoreboardUpdatedEventArgs<T>> ScoreboardUpdated;

        public event EventHandler<ConnectedEventArgs> Connected;

        public event EventHandler<DisconnectedEventArgs> Disconnected;

        public event EventHandler<DisconnectingEventArgs> Disconnecting;

        public ScoreboardReaderSettingsBase CurrentScoreboardReaderSettings { get; private set; }

        /// <summary>
        /// Set to Connecting by Connect, to Connected and Disconnected by reader events, and to
        /// Disconnecting by Disconnect(reason). After a disconnect it stays Disconnecting until the
        /// reader raises Disconnected, if the reader does.
        /// </summary>
        public ConnectionStatus ConnectionStatus { get; private set; }

        public void SetScoreboardReader(IScoreboardModelActivator<T> activator,
            ZalviMexScoreboardReaderSettings scoreboardReaderSettings)
        {
            // Builds a network reader on the default port from the settings' address, then goes
            // through the general overload so the switch logic is shared.
            var zalvimexScoreboardReader =
                new ZalviMexScoreboardReader<T>(activator, scoreboardReaderSettings.IpAddress);
            SetScoreboardReader(zalvimexScoreboardReader, scoreboardReaderSettings);
        }

        public void SetScoreboardReader(IScoreboardReader<T> newScoreboardReader,
            ScoreboardReaderSettingsBase scoreboardReaderSettings)
        {
            // The reconnect schedule is stopped first so that no pending retry calls Connect
            // during or after the switch. Unbinding then also disconnects with reason
            // ScoreboardReaderSwitch.
            reconnectTask?.Dispose();
            reconnectTask = null;
            UnbindScoreboardReader();

            CurrentScoreboardReaderSettings = scoreboardReaderSettings;
            scoreboardReader = newScoreboardReader;

            // The new reader is bound but not started; the caller still has to call Connect.
            BindScoreboardReader();
        }

        public void Connect()
        {
            // Guards against calling Connect before any SetScoreboardReader.
            if (scoreboardReader == null)
            {
                throw new ScoreboardReaderNotSetException();
            }

            ConnectionStatus = ConnectionStatus.Connecting;
            shouldReconnect = true;

            // A fresh token on each call, so a token cancelled by an earlier Disconnect does not
            // stop the new session.
            cancellationTokenSource = new CancellationTokenSource();
            try
            {
                // For the ZalviMex reader this blocks during the test connection and throws if it
                // fails; streaming then continues in the background.
                scoreboardReader.Start(cancellationTokenSource.Token);
            }
            catch
            {
                // Reset before rethrowing so a failed attempt does not stay Connecting;
                // shouldReconnect stays true.
                ConnectionStatus = ConnectionStatus.Disconnected;
                throw;
            }
        }

        public void Disconnect(DisconnectingReason reason)
        {
            // Disconnecting is raised before the token is cancelled, so handlers receive the
            // reason while the reader may still be streaming.
            ConnectionStatus = ConnectionStatus.Disconnecting;
            Disconnecting?.Invoke(this, new DisconnectingEventArgs(reason));
            Disconnect();
        }

        public void Dispose()
        {
            // Dispose raises Disconnecting twice: first with Disposed here, then with
            // ScoreboardReaderSwitch from UnbindScoreboardReader, which also removes the
            // subscriptions.
            Disconnect(DisconnectingReason.Disposed);
            UnbindScoreboardReader();
        }

        private void BindScoreboardReader()
        {
            scoreboardReader.Connected += ScoreboardReaderOnConnected;
            scoreboardReader.Disconnected += ScoreboardReaderOnDisconnected;
            scoreboardReader.ScoreboardUpdated += ScoreboardReaderOnScoreboardUpdated;
        }

        private void UnbindScoreboardReader()
        {
            if (scoreboardReader != null)
            {
                // Cancels the outgoing reader's session before its events are unsubscribed.
                Disconnect(DisconnectingReason.ScoreboardReaderSwitch);

                scoreboardReader.Connected -= ScoreboardReaderOnConnected;
                scoreboardReader.Disconnected -= ScoreboardReaderOnDisconnected;
                scoreboardReader.ScoreboardUpdated -= ScoreboardReaderOnScoreboardUpdated;
            }
        }

        private void ScoreboardReaderOnConnected(object sender, EventArgs e)
        {
            // A successful connection ends any retry cycle: the backoff goes back to its start and
            // the reconnect schedule is dropped.
            ConnectionStatus = ConnectionStatus.Connected;
            throttlingDelayCalculator.Reset();
            reconnectTask?.Dispose();
            reconnectTask = null;

            Logger.Info("Scoreboard connected.");

            // A connect that arrives after Disconnect still updates the status but is not
            // announced.
            if(!shouldReconnect) return;

            // ZalviMex settings carry the address, so it goes into the event args.
            if (CurrentScoreboardReaderSettings is ZalviMexScoreboardReaderSettings zalviMexScoreboardReaderSettings)
            {
                Connected?.Invoke(this, new ConnectedEventArgs(zalviMexScoreboardReaderSettings.ScoreboardInterfaceType,
                    zalviMexScoreboardReaderSettings.IpAddress));
                return;
            }

            Connected?.Invoke(this, new ConnectedEventArgs(CurrentScoreboardReaderSettings.ScoreboardInterfaceType));
        }

        private void ScoreboardReaderOnDisconnected(object sender, EventArgs e)
        {
            ConnectionStatus = ConnectionStatus.Disconnected;
            // Each lost connection raises the backoff one step before any retry is scheduled.
            throttlingDelayCalculator.Increment();

            Logger.Info("Scoreboard disconnected.");
            
            if (CurrentScoreboardReaderSettings is ZalviMexScoreboardReaderSettings zalviMexScoreboardReaderSettings)
            {
                Disconnected?.Invoke(this, new DisconnectedEventArgs(zalviMexScoreboardReaderSettings.ScoreboardInterfaceType,
                    zalviMexScoreboardReaderSettings.IpAddress));
            }
            else
            {
                // Without settings, the type falls back to ZalviMexNetwork.
                Disconnected?.Invoke(this,
                    new DisconnectedEventArgs(
                        CurrentScoreboardReaderSettings?.ScoreboardInterfaceType ?? ScoreboardInterfaceType.ZalviMexNetwork));
            }

            // Only one reconnect schedule runs at a time, and none is started after a requested
            // disconnect.
            if (!shouldReconnect || reconnectTask != null) return;
            StartReconnectTask();
        }

        private void ScoreboardReaderOnScoreboardUpdated(object sender, QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.ScoreboardUpdatedEventArgs<T> e)
        {

            // Updates that arrive after Disconnect, or before the first Connect, are dropped.
            if (!shouldReconnect)
            {
                return;
            }

            // Keeps the reader as the sender and rewraps the model in the controller's immutable
            // args type.
            ScoreboardUpdated?.Invoke(sender,
                new Events.ScoreboardUpdatedEventArgs<T>(e.Scoreboard));
        }

        private void Disconnect()
        {
            // Cleared first, so the Disconnected event that the reader raises as it stops does not
            // schedule a reconnect.
            shouldReconnect = false;

            // Cancels each token only once; a second call, such as the one from Dispose, skips the
            // cancel.
            if (cancellationTokenSource != null && !cancellationTokenSource.IsCancellationRequested)
            {
                cancellationTokenSource?.Cancel();
            }

            reconnectTask?.Dispose();
            reconnectTask = null;
        }

        private void StartReconnectTask()
        {
            // GetDelay is read once here, so increments made inside the callback only affect
            // schedules started later.
            reconnectTask = IntervalAction.StartNew(throttlingDelayCalculator.GetDelay(), () =>
            {
                // A tick that runs after the reader has reconnected does nothing.
                if (ConnectionStatus == ConnectionStatus.Connected)
                {
                    return;
                }

                try
                {
                    // Each attempt creates a new token and may throw if the test connection fails;
                    // the failure is logged instead of escaping the callback.
                    Connect();
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex, "Failed to connect to scoreboard. Reconnecting...");
                }

                // Counts every attempt, whether or not it succeeds; a success is reset again when
                // the reader raises Connected.
                throttlingDelayCalculator.Increment();

            });
        }
    }
}
