/*
 * Bridges the CalreRix ZalviMex library to the reader's events. Start builds a library instance
 * from the settings, subscribes to its data, status and error streams, ties the cancellation token
 * to a disconnect, then initializes the library and starts receiving. The injected activator turns
 * data messages into models, and status changes and errors that signal failure end in Disconnect.
 * Disconnect releases the subscriptions and the library before raising Disconnected, so a handler
 * can call Start again from a clean state.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Reader.Events;
using QuadeTra.Logging;
using CalreRix;
using CalreRix.Configuration;
using CalreRix.Model;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Reader
{
    /// <summary>
    /// Reads scoreboard messages from the ZalviMex cloud and raises Connected, Disconnected and
    /// ScoreboardUpdated; each Start discards any previous library instance.
    /// </summary>
    internal sealed class ZalviMexScoreboardReader<TModel> : IScoreboardReader<TModel>
        where TModel : ScoreboardModelBase
    {
        /// <summary>
        /// Copies of settings.Delay and settings.Channel, passed to the server configuration as
        /// RetryConnectionDelay and Channel.
        /// </summary>
        private readonly int _zalvimexCloudDelay;
        private readonly int _zalvimexCloudChannel;
        private readonly ScoreboardReaderSettings _settings;
        private readonly IScoreboardModelActivator<TModel> _activator;
        private static readonly ILogger _logger = LoggerManager.GetLogger<ZalviMexScoreboardReader<TModel>>();

        /// <summary>
        /// Holds the last status type that was handled. A repeat of the same type is ignored, and
        /// Start resets this to null so the first status after a restart is always processed.
        /// </summary>
        private StatusType? _currentStatus;
        private ZalviMex _calreRix;
        private IDisposable _disposableOnData;
        private IDisposable _disposableOnStatus;
        private IDisposable _disposableOnError;
        private CancellationTokenRegistration _tokenRegistration;
        /// <summary>
        /// Becomes true on the first non-empty data message, not on the library's Connected status,
        /// so Connected is raised once per Start.
        /// </summary>
        private bool _fullyConnected;

        public event EventHandler<EventArgs> Connected;
        public event EventHandler<EventArgs> Disconnected;
        public event EventHandler<ScoreboardUpdatedEventArgs<TModel>> ScoreboardUpdated;

        public ZalviMexScoreboardReader(IScoreboardModelActivator<TModel> activator,
            ScoreboardReaderSettings settings)
        {
            _activator = activator;
            _settings = settings;
            _zalvimexCloudChannel = settings.Channel;
            _zalvimexCloudDelay = settings.Delay;
        }

        /// <summary>
        /// Resets the per-connection flags before connecting, so Connected and status handling
        /// start afresh for the new connection.
        /// </summary>
        public Task Start(CancellationToken token)
        {
            _fullyConnected = false;
            _currentStatus = null;
            return StartCloudConnection(token);
        }

        public void OnConnected(EventArgs eventArgs)
        {
            Connected?.Invoke(this, eventArgs);
        }

        public void OnDisconnected(EventArgs eventArgs)
        {
            Disconnected?.Invoke(this, eventArgs);
        }

        public void OnScoreboardUpdated(ScoreboardUpdatedEventArgs<TModel> eventArgs)
        {
            ScoreboardUpdated?.Invoke(this, eventArgs);
        }

        private async Task StartCloudConnection(CancellationToken token)
        {
            // A restart first disposes the previous instance and its subscriptions. After a
            // Disconnect the reference is already null, so nothing is disposed twice.
            if (_calreRix != null)
            {
                DisposeLibrary();
            }

            _calreRix = GetSportCastLibraryObject();
            _disposableOnData = CalreRixSubscribeToDataUpdates();
            _disposableOnStatus = CalreRixSubscribeToStatusUpdates();
            _disposableOnError = CalreRixSubscribeToErrorUpdates();

            // Releases the previous Start's registration, which does nothing the first time, so
            // cancelling an old token cannot disconnect the new connection. If the token is
            // already cancelled, Register runs the disconnect at once.
            _tokenRegistration.Dispose();
            _tokenRegistration = token.Register(() => Disconnect(DisconnectingReason.Disposed));
            // Data is requested only when initialization reports success; on false the method
            // returns without raising any event.
            if (await _calreRix.InitializeLibrary())
            {
                _calreRix.ReceiveData();
            }
        }

        /// <summary>
        /// Every error is logged and treated as fatal: the connection is torn down with
        /// NonSpecificError, using the error text as the message.
        /// </summary>
        private IDisposable CalreRixSubscribeToErrorUpdates()
        {
            return _calreRix
                .OnError
                .Subscribe(error =>
                {
                    _logger.Warn("Cloud Error: {0}.", error);
                    Disconnect(DisconnectingReason.NonSpecificError, error);
                });
        }

        private IDisposable CalreRixSubscribeToStatusUpdates()
        {
            return _calreRix
                .OnStatus
                .Subscribe(status =>
                {
                    // Only changes of status type are acted on, so a repeated Disconnected status
                    // does not tear the connection down twice.
                    if (_currentStatus == status.Type)
                    {
                        return;
                    }

                    _currentStatus = status.Type;

                    // Disconnected, BotNotFound, MaxStreamsReached, MaxCommandsReached,
                    // BotNotSendingData and NotAuthorized each map to their own
                    // DisconnectingReason and disconnect. Connected, SendData and Disconnecting
                    // are only logged, and any other type is recorded and otherwise ignored.
                    switch (status.Type)
                    {
                        case StatusType.Disconnected:
                            _logger.Warn("Cloud Status - 'Disconnected'. No data from server, {0}.",
                                status.Message);
                            Disconnect(DisconnectingReason.CloudServerNotConnected,
                                $"Cloud Status - 'Disconnected'. No data from server, {status.Message}.");
                            break;
                        case StatusType.BotNotFound:
                            _logger.Warn("Cloud Status - 'BotNotFound' {0}. Message: {1}.",
                                _settings.BotNumber, status.Message);
                            Disconnect(DisconnectingReason.CloudBotNotFound,
                                $"Cloud Status - bot {_settings.BotNumber} was not found. Message: {status.Message}.");
                            break;
                        case StatusType.MaxStreamsReached:
                            _logger.Warn("Cloud Status - 'MaxStreamsReached'. Message: {0}.", status.Message);
                            Disconnect(DisconnectingReason.MaxStreamsReached,
                                $"Cloud Status - 'Error'. Message {status.Message}.");
                            break;
                        case StatusType.MaxCommandsReached:
                            _logger.Warn("Cloud Status - 'MaxCommandsReached'. Message: {0}.", status.Message);
                            Disconnect(DisconnectingReason.MaxCommandsReached,
                                $"Cloud Status - 'Error'. Message: {status.Message}.");
                            break;
                        case StatusType.BotNotSendingData:
                            _logger.Warn("Cloud Status - 'BotNotSendingData'. Message: {0}.", status.Message);
                            Disconnect(DisconnectingReason.BotNotSendingData,
                                $"Cloud Status - 'Error'. Message: {status.Message}.");
                            break;
                        case StatusType.Connected:
                            _logger.Info("Cloud Status - 'Connected'. Message: {0}.", status.Message);
                            break;
                        case StatusType.NotAuthorized:
                            _logger.Warn("Cloud Status - 'NotAuthorized'. Message: {0}.", status.Message);
                            Disconnect(DisconnectingReason.CloudBotNotAuthorized,
                                $"Cloud Status - 'NotAuthorized'. Message: {status.Message}.");
                            break;
                        case StatusType.SendData:
                            _logger.Info("Cloud Status - 'SendData'. Message: {0}.", status.Message);
                            break;
                        case StatusType.Disconnecting:
                            _logger.Info("Cloud Status - 'Disconnecting'. Message: {0}.", status.Message);
                            break;
                    }
                });
        }

        private IDisposable CalreRixSubscribeToDataUpdates()
        {
            return _calreRix
                .OnData
                .Subscribe(scoreBoardInput =>
                {
                    // Empty messages are skipped before the connected check, so Connected is
                    // raised only for a real payload.
                    if (string.IsNullOrEmpty(scoreBoardInput))
                    {
                        return;
                    }

                    if (_fullyConnected == false)
                    {
                        // Raised before parsing, so the first message triggers Connected even if
                        // the activator then rejects it.
                        OnConnected(EventArgs.Empty);
                        _fullyConnected = true;
                    }

                    // A malformed message makes the activator throw ModelValidationException; it is
                    // logged and the message is dropped, so no update is raised for it.
                    TModel scoreboardModel;
                    try
                    {
                        scoreboardModel = _activator.CreateInstance(scoreBoardInput);
                    }
                    catch (Exception e)
                    {
                        // The catch takes every exception type, so an index error from a sport
                        // activator's Substring is dropped in the same way.
                        _logger.Warn("Cloud Data Error: {0}.", e.Message);
                        return;
                    }

                    OnScoreboardUpdated(new ScoreboardUpdatedEventArgs<TModel>
                    {
                        Scoreboard = scoreboardModel
                    });
                });
        }

        /// <summary>
        /// Builds a new library instance for SBData commands on the configured bot and port,
        /// authenticated with the user name and token from the settings.
        /// </summary>
        private ZalviMex GetSportCastLibraryObject()
        {
            var authentication = new Authentication(_settings.ZalvimexUserName, _settings.ZalvimexToken);

            var serverConfiguration = new ServerConfiguration(_settings.ZalvimexUrl, CommandType.SBData,
                _settings.BotNumber, _settings.PortNumber)
            {
                RetryConnectionDelay = _zalvimexCloudDelay,
                Channel = _zalvimexCloudChannel
            };

            var libraryConfiguration = new LibraryConfiguration(authentication, serverConfiguration);

            return new ZalviMex(libraryConfiguration);
        }

        private void Disconnect(DisconnectingReason reason, string message)
        {
            Disconnect(new DisconnectingEventArgs(reason, message));
        }

        private void Disconnect(DisconnectingReason reason)
        {
            Disconnect(new DisconnectingEventArgs(reason));
        }

        /// <summary>
        /// Disposal comes before the event, so a Disconnected handler that calls Start finds no
        /// live instance and builds a fresh one.
        /// </summary>
        private void Disconnect(DisconnectingEventArgs eventArgs)
        {
            DisposeLibrary();
            OnDisconnected(eventArgs);
        }

        /// <summary>
        /// Subscriptions are disposed before the library's Disconnect, which detaches these
        /// handlers first. This relies on Start having assigned all three subscriptions.
        /// </summary>
        private void DisposeLibrary()
        {
            _disposableOnData.Dispose();
            _disposableOnStatus.Dispose();
            _disposableOnError.Dispose();
            _calreRix?.Disconnect();
            _calreRix = null;
        }
    }
}
