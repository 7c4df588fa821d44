/*
 * Reads scoreboard messages through the cloud client library and turns each one into a model with
 * the injected activator. Start builds a fresh library object from the cloud settings, subscribes
 * to its data, status and error streams, and registers a cancellation callback. It begins
 * receiving once the library initializes. The first non-empty data message raises Connected, and
 * each message that parses raises ScoreboardUpdated. Failure statuses, library errors and
 * cancellation all go through Disconnect, which disposes the subscriptions, disconnects and drops
 * the library object, then raises Disconnected with a reason.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Reader.Events;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;
using CalreRix;
using CalreRix.Commands;
using CalreRix.Configuration;
using CalreRix.Model;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Reader
{
    public class ZalviMexScoreboardCloudReader<TModel> : ZalviMexScoreboardReader<TModel>
        where TModel : ScoreboardModelBase
    {
        #region Variables

        /// <summary>
        /// Passed as RetryConnectionDelay in the server configuration built by
        /// GetSportCastLibraryObject.
        /// </summary>
        private const int ZalvimexCloudDelay = 0;

        /// <summary>
        /// Passed as Channel in that same server configuration.
        /// </summary>
        private const int ZalvimexCloudChannel = 0;

        /// <summary>
        /// Stays null when the constructor receives settings that are not the cloud subtype.
        /// GetSportCastLibraryObject and the BotNotFound status handler both read it.
        /// </summary>
        private readonly ZalviMexCloudScoreboardReaderSettings cloudSettings;

        /// <summary>
        /// The current library instance. It is replaced on each Start and set to null by
        /// DisposeLibrary.
        /// </summary>
        private ZalviMex calreRix;

        /// <summary>
        /// The three subscription handles are created together in StartCloudConnection and disposed
        /// together in DisposeLibrary.
        /// </summary>
        private IDisposable _disposableOnData;

        private IDisposable _disposableOnStatus;

        private IDisposable _disposableOnError;

        /// <summary>
        /// Set to false on Start and to true after the first non-empty data message, so Connected
        /// is raised once per Start.
        /// </summary>
        private bool fullyConnected;

        #endregion

        #region Constructor

        public ZalviMexScoreboardCloudReader(
            IScoreboardModelActivator<TModel> activator,
            ZalviMexScoreboardReaderSettings settings)
            : base(activator, settings)
        {
            if (settings is ZalviMexCloudScoreboardReaderSettings cloudPlayerSettingsFromSettings)
            {
                cloudSettings = cloudPlayerSettingsFromSettings;
            }
        }

        #endregion

        public override async Task Start(CancellationToken token)
        {
            Console.WriteLine("Reader Start");
            // Reset here so that a restarted reader raises Connected again on its next data
            // message.
            fullyConnected = false;

            await StartCloudConnection(token);
        }

        #region Private Methods

        private async Task StartCloudConnection(CancellationToken token)
        {
            // On a restart, the previous instance and its subscriptions are torn down first, so
            // the old handlers stop receiving.
            if (calreRix != null)
            {
                DisposeLibrary();
            }

            calreRix = GetSportCastLibraryObject();

            // The handlers are attached before InitializeLibrary, so they are in place for
            // anything the library emits during initialization.
            _disposableOnData = CalreRixSubscribeToDataUpdates();

            _disposableOnStatus = CalreRixSubscribeToStatusUpdates();

            _disposableOnError = CalreRixSubscribeToErrorUpdates();

            // Cancelling the token disconnects with reason Disposed, which disposes the library
            // and raises Disconnected.
            token.Register(() => { Disconnect(DisconnectingReason.Disposed); });

            // ReceiveData is called only when initialization reports success. On false, Start
            // returns without this method raising any event.
            if (await calreRix.InitializeLibrary())
            {
                calreRix.ReceiveData();
            }
        }

        private IDisposable CalreRixSubscribeToErrorUpdates()
        {
            // Every error notification ends the session. The error is logged and passed on as the
            // disconnect message.
            return calreRix.OnError.Subscribe(error =>
            {
                Logger.Warn("Cloud Error {errorMessage}", error);
                Disconnect(DisconnectingReason.NonSpecificError, error);
            });
        }

        private IDisposable CalreRixSubscribeToStatusUpdates()
        {
            return calreRix.OnStatus.Subscribe(status =>
            {
                // Connected is only logged and unlisted status types are ignored. Each other
                // listed type maps to its own DisconnectingReason and triggers Disconnect.
                switch (status.Type)
                {
                    case StatusType.Disconnected:
                        Logger.Warn(
                            "Cloud Status Disconnected Did not get any data from server, {status.Message}",
                            status.Message);
                        Disconnect(
                            DisconnectingReason.CloudServerNotConnected,
                            $"Cloud Status Disconnected Did not get any data from server, {status.Message}");
                        break;
                    case StatusType.BotNotFound:
                        Logger.Warn(
                            "Cloud Status BotNotFound {Bot} NotFound {status.Message}",
                            cloudSettings.BotNumber,
                            status.Message);
                        Disconnect(
                            DisconnectingReason.CloudBotNotFound,
                            $"Cloud Status Bot {cloudSettings.BotNumber} NotFound {status.Message}");
                        break;
                    case StatusType.MaxStreamsReached:
                        Logger.Warn("Cloud Status MaxStreamsReached {status.Message}", status.Message);
                        Disconnect(DisconnectingReason.MaxStreamsReached, "Cloud Status Error " + status.Message);
                        break;
                    case StatusType.MaxCommandsReached:
                        Logger.Warn("Cloud Status MaxCommandsReached {status.Message}", status.Message);
                        Disconnect(DisconnectingReason.MaxCommandsReached, "Cloud Status Error " + status.Message);
                        break;
                    case StatusType.BotNotSendingData:
                        Logger.Warn("Cloud Status BotNotSendingData {status.Message}", status.Message);
                        Disconnect(DisconnectingReason.BotNotSendingData, "Cloud Status Error " + status.Message);
                        break;
                    case StatusType.Connected:
                        Logger.Info("Cloud Status Connected {status.Message}", status.Message);
                        break;
                    case StatusType.NotAuthorized:
                        Logger.Warn("Cloud Status NotAuthorized {status.Message}", status.Message);

                        Disconnect(
                            DisconnectingReason.CloudBotNotAuthorized,
                            $"Cloud Status NotAuthorized {status.Message}");
                        break;
                    default:
                        break;
                }
            });
        }

        private IDisposable CalreRixSubscribeToDataUpdates()
        {
            return calreRix.OnData.Subscribe(scoreBoardInput =>
            {
                // Null or empty payloads are skipped entirely, so they neither mark the connection
                // as established nor raise updates.
                if (!string.IsNullOrEmpty(scoreBoardInput))
                {
                    // Connected is raised before the first message is parsed, so it fires even if
                    // that message then fails validation.
                    if (!fullyConnected)
                    {
                        OnConnected(EventArgs.Empty);
                        fullyConnected = true;
                    }

                    // Activator exceptions, such as ModelValidationException for short input, are
                    // logged and the message is dropped.
                    TModel model;
                    try
                    {
                        model = Activator.CreateInstance(scoreBoardInput);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Cloud Data Error {errorMessage}", ex.Message);
                        return;
                    }

                    OnScoreboardUpdated(
                        new ScoreboardUpdatedEventArgs<TModel>
                        {
                            Scoreboard = model
                        });
                }
            });
        }

        /// <summary>
        /// Builds the library from cloudSettings. Credentials go into Authentication. The URL, the
        /// SBData command type, the bot number and the port go into the server configuration, and
        /// the delay and channel constants are applied through the object initializer.
        /// </summary>
        private ZalviMex GetSportCastLibraryObject()
        {
            // Authentication Object
            var authentication = new Authentication(
                cloudSettings.ZalvimexUserName,
                cloudSettings.ZalvimexToken);

            // Boat Configuration Object
            var boatConfiguration = new ServerConfiguration(
                cloudSettings.ZalvimexCloudUrl,
                CommandType.SBData,
                cloudSettings.BotNumber,
                cloudSettings.PortNumber)
                                    {
                                        RetryConnectionDelay = ZalvimexCloudDelay,
                                        Channel = ZalvimexCloudChannel
                                    };

            // Library Configuration Object
            var configuration = new LibraryConfiguration(authentication, boatConfiguration);

            // Zalvimex Library
            return new ZalviMex(configuration);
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
        /// The library is disposed before Disconnected is raised. A handler that calls Start again
        /// therefore finds calreRix null and builds a new library rather than tearing down the new
        /// one.
        /// </summary>
        private void Disconnect(DisconnectingEventArgs eventArgs)
        {
            DisposeLibrary();

            OnDisconnected(eventArgs);
        }

        /// <summary>
        /// Disconnect can run more than once, for example after an error and then a cancellation.
        /// After the first run, the null-conditional call skips the library disconnect because
        /// calreRix is already null.
        /// </summary>
        private void DisposeLibrary()
        {
            _disposableOnData.Dispose();
            _disposableOnStatus.Dispose();
            _disposableOnError.Dispose();

            calreRix?.Disconnect();
            calreRix = null;
        }

        #endregion
    }
}
