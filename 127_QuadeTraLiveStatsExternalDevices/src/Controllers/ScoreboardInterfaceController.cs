/*
 * Wraps one scoreboard reader at a time and republishes its events with the fixture id attached.
 * SetScoreboardReader swaps readers and binds their Connected, Disconnected and ScoreboardUpdated
 * events. Connect starts the reader with a fresh cancellation token and marks a connection as
 * wanted. While it is wanted, a reader disconnect starts a timed loop that calls Connect on a
 * throttled delay, and a successful connect stops that loop. Disconnect clears the flag, cancels
 * the token and stops the loop.
 */
using System;
using System.Threading;
using QuadeTra.Logging;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Exceptions;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Reader;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;
using QuadeTra.LiveStats.Utils.Throttling;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers
{
    public sealed class ScoreboardInterfaceController<T> : IScoreboardInterfaceController<T> where T : ScoreboardModelBase
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<ScoreboardInterfaceController<T>>();

        /// <summary>
        /// Supplies the reconnect delay; it is incremented after each attempt and reset whenever
        /// the reconnect loop stops, with its values set by this configuration.
        /// </summary>
        private readonly ThrottlingDelayCalculator _throttlingDelayCalculator = ThrottlingDelayCalculatorFactory.Configurable(
            new ThrottlingDelayCalculatorConfiguration(5.Seconds(), new DelayConfiguration(5, 10.Seconds()), new DelayConfiguration(10, 20.Seconds())));

        private IScoreboardReader<T> _scoreboardReader;
        private CancellationTokenSource _cancellationTokenSource;
        private IntervalAction _reconnectTask;
        /// <summary>
        /// True from Connect until Disconnect. While false, reader updates are dropped, no
        /// reconnect loop starts and a reader Connected event raises no status event.
        /// </summary>
        private bool _shouldReconnect;

        private string _fixtureId;

        public event EventHandler<Events.ScoreboardUpdatedEventArgs<T>> ScoreboardUpdated;

        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;

        public event EventHandler<Events.DisconnectingEventArgs> Disconnecting;

        public ScoreboardReaderSettings CurrentScoreboardReaderSettings { get; private set; }

        public ConnectionStatus ConnectionStatus { get; private set; }

        /// <summary>
        /// Builds the default ZalviMex reader from the activator and settings, then swaps it in
        /// through the other overload.
        /// </summary>
        public void SetScoreboardReader(string fixtureId, IScoreboardModelActivator<T> activator, ScoreboardReaderSettings scoreboardReaderSettings)
        {
            var reader = new ZalviMexScoreboardReader<T>(
                activator,
                scoreboardReaderSettings);
            SetScoreboardReader(fixtureId, reader, scoreboardReaderSettings);
        }

        /// <summary>
        /// The old reader is disconnected with reason ScoreboardReaderSwitch and unbound before the
        /// new one is stored and bound, so its later events no longer reach this controller. The
        /// new reader is not started; Connect must be called next.
        /// </summary>
        public void SetScoreboardReader(string fixtureId, IScoreboardReader<T> newScoreboardReader, ScoreboardReaderSettings scoreboardReaderSettings)
        {
            StopReconnectTask();

            if (_scoreboardReader != null)
            {
                Disconnect(DisconnectingReason.ScoreboardReaderSwitch);
                UnbindScoreboardReader();
            }

            CurrentScoreboardReaderSettings = scoreboardReaderSettings;
            _fixtureId = fixtureId;
            _scoreboardReader = newScoreboardReader;

            BindScoreboardReader();
        }

        public void Connect()
        {
            if (_scoreboardReader == null)
            {
                throw new ScoreboardReaderNotSetException();
            }

            _logger.Info("Connecting to scoreboard.");

            // Listeners see Connecting before the reader starts. A fresh token source per call
            // means an earlier Disconnect's cancel does not reach the new start.
            ConnectionStatus = ConnectionStatus.Connecting;
            _shouldReconnect = true;
            _cancellationTokenSource = new CancellationTokenSource();

            try
            {
                RaiseConnectionChanged();
                _scoreboardReader.Start(_cancellationTokenSource.Token);
            }
            catch (Exception e)
            {
                // A failing start is reported as Disconnected and rethrown; the flag stays true,
                // so a later reader Disconnected event can still start reconnecting.
                _logger.Error(e, "Scoreboard connection failed.");
                UpdateConnectionStatus(ConnectionStatus.Disconnected);
                throw;
            }
        }

        /// <summary>
        /// Disconnecting listeners hear the reason before the status turns Disconnected; any
        /// failure is reported as Disconnected and rethrown.
        /// </summary>
        public void Disconnect(DisconnectingReason reason)
        {
            try
            {
                _logger.Info("Disconnecting to scoreboard: {0}.", reason);

                RaiseDisconnecting(reason);

                Disconnect();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Scoreboard disconnect failed.");
                UpdateConnectionStatus(ConnectionStatus.Disconnected);
                throw;
            }
        }

        /// <summary>
        /// Disconnects with reason Disposed and detaches from the reader's events; the reader
        /// object itself is not disposed.
        /// </summary>
        public void Dispose()
        {
            Disconnect(DisconnectingReason.Disposed);
            UnbindScoreboardReader();
        }

        private void BindScoreboardReader()
        {
            _scoreboardReader.Connected += ScoreboardReaderOnConnected;
            _scoreboardReader.Disconnected += ScoreboardReaderOnDisconnected;
            _scoreboardReader.ScoreboardUpdated += ScoreboardReaderOnScoreboardUpdated;
        }

        private void UnbindScoreboardReader()
        {
            if (_scoreboardReader == null)
            {
                return;
            }

            _scoreboardReader.Connected -= ScoreboardReaderOnConnected;
            _scoreboardReader.Disconnected -= ScoreboardReaderOnDisconnected;
            _scoreboardReader.ScoreboardUpdated -= ScoreboardReaderOnScoreboardUpdated;
        }

        /// <summary>
        /// Sets Connected directly and stops any reconnect loop, which also resets the throttle
        /// delay. The status event is raised only while a connection is wanted, so a connect
        /// arriving after Disconnect stays silent.
        /// </summary>
        private void ScoreboardReaderOnConnected(object sender, EventArgs e)
        {
            ConnectionStatus = ConnectionStatus.Connected;

            StopReconnectTask();
            _logger.Info("Scoreboard connected.");

            if (!_shouldReconnect) return;

            var scoreboardReaderSettings = CurrentScoreboardReaderSettings;
            if (scoreboardReaderSettings != null)
            {
                RaiseConnectionChanged(scoreboardReaderSettings);
            }
            else
            {
                RaiseConnectionChanged();
            }
        }

        private void ScoreboardReaderOnDisconnected(object sender, EventArgs eventArgs)
        {
            // Passes the reader's own reason and message on to Disconnecting listeners when the
            // reader supplies them.
            if (eventArgs is Reader.Events.DisconnectingEventArgs disconnectingEventArgs)
            {
                RaiseDisconnecting(disconnectingEventArgs);
            }
            _logger.Info("Scoreboard disconnected.");

            // Listeners learn of the drop even while the reconnect loop runs.
            UpdateConnectionStatus(ConnectionStatus.Disconnected);
            if (!_shouldReconnect)
            {
                return;
            }

            // A running loop already retries, so at most one reconnect loop exists at a time.
            if (_reconnectTask != null)
            {
                return;
            }

            StartReconnectTask();
        }

        private void ScoreboardReaderOnScoreboardUpdated(object sender, Output.ScoreboardUpdatedEventArgs<T> e)
        {
            // Updates that arrive after Disconnect are dropped.
            if (!_shouldReconnect)
            {
                return;
            }

            ScoreboardUpdated?.Invoke(sender, new Events.ScoreboardUpdatedEventArgs<T>(_fixtureId, e.Scoreboard));
        }

        private void Disconnect()
        {
            // The flag is cleared first so that a Disconnected event from the reader starts no
            // reconnect loop and later updates are dropped.
            _shouldReconnect = false;
            UpdateConnectionStatus(ConnectionStatus.Disconnected);
            // Cancels only once; a second Disconnect leaves the already cancelled source alone.
            if (_cancellationTokenSource is { IsCancellationRequested: false })
            {
                _cancellationTokenSource?.Cancel();
            }
            StopReconnectTask();
        }

        /// <summary>
        /// Raises the status event only when the stored status differs from the argument.
        /// </summary>
        private void UpdateConnectionStatus(ConnectionStatus connectionStatus)
        {
            if (this.ConnectionStatus == connectionStatus)
            {
                //nothing to change
                return;
            }

            ConnectionStatus = ConnectionStatus.Disconnected;

            RaiseConnectionChanged();
        }

        private void StartReconnectTask()
        {
            // The delay is read once when the loop is created. Each tick tries Connect, logs and
            // swallows any failure, then increments the throttle calculator.
            _reconnectTask = IntervalAction.StartNew(_throttlingDelayCalculator.GetDelay(), () =>
            {
                try
                {
                    Connect();
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Failed to connect to scoreboard. Reconnecting...");
                }
                _throttlingDelayCalculator.Increment();
            });
        }

        /// <summary>
        /// Clearing the field lets the next reader disconnect start a fresh loop; when no loop
        /// runs, only the throttle reset has any effect.
        /// </summary>
        private void StopReconnectTask()
        {
            _throttlingDelayCalculator.Reset();
            _reconnectTask?.Cancel();
            _reconnectTask?.Dispose();
            _reconnectTask = null;
        }

        private void RaiseConnectionChanged(ConnectionEventArgs eventArgs)
        {
            ConnectionStatusChanged?.Invoke(this, eventArgs);
            _logger.Info("[{0}] ZalviMex bot '{1}', '{2}' connection status changed to '{3}'", eventArgs?.FixtureId, eventArgs?.SettingsBase?.BotNumber, eventArgs?.SettingsBase?.ScoreboardInterfaceType,
                eventArgs?.ConnectionStatus);
        }

        private void RaiseConnectionChanged(ScoreboardReaderSettings readerSettings)
        {
            RaiseConnectionChanged(new ConnectionEventArgs(_fixtureId, readerSettings, ConnectionStatus));
        }

        private void RaiseConnectionChanged()
        {
            RaiseConnectionChanged(new ConnectionEventArgs(_fixtureId, CurrentScoreboardReaderSettings, ConnectionStatus));
        }

        /// <summary>
        /// Converts reader-level arguments into controller-level ones that carry the fixture id,
        /// keeping their reason and message.
        /// </summary>
        private void RaiseDisconnecting(Reader.Events.DisconnectingEventArgs eventArgs)
        {
            RaiseDisconnecting(new Events.DisconnectingEventArgs(_fixtureId, eventArgs.Reason, eventArgs.Message));
        }

        private void RaiseDisconnecting(DisconnectingReason reason)
        {
            RaiseDisconnecting(new Events.DisconnectingEventArgs(_fixtureId, reason));
        }

        private void RaiseDisconnecting(Events.DisconnectingEventArgs eventArgs)
        {
            Disconnecting?.Invoke(this, eventArgs);
        }
    }
}
