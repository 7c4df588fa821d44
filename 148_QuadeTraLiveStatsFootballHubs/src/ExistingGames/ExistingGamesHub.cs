/*
 * SignalR hub that lists locally stored games and drives post-game editing. GetGames maps
 * aggregator results to client models. OpenGameForPostGameEdits and SubmitPostGameEdits first pass
 * the permission check, then call the post-game edit service under a time limit and report
 * progress through the broadcaster. Opening reports failures by throwing a hub failure to the
 * caller, whereas submitting catches every exception and broadcasts it as an error notification
 * instead.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Games;
using QuadeTra.LiveStats.Football.Hubs.Properties;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Licensing.DataContracts;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.PostGameEdit.Interfaces;
using QuadeTra.LiveStats.RemoteStorage.Exceptions;
using QuadeTra.Logging;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Football.Hubs.ExistingGames
{
    public sealed class ExistingGamesHub : Hub<IExistingGamesHubClient>
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<ExistingGamesHub>();
        private readonly EnvironmentConfiguration _configuration;
        private readonly IGameLifecycleManager _gameLifecycleManager;
        private readonly IExistingGamesHubBroadcaster _existingGamesHubBroadcaster;
        private readonly ExistingGamesAggregator _existingGamesAggregator;
        private readonly IActiveLicenseProvider _activeLicenseProvider;
        private readonly IApplicationMetadata _applicationMetadata;
        private readonly IPostGameEditService _postGameEditsService;

        public ExistingGamesHub(
            EnvironmentConfiguration configuration, 
            ExistingGamesAggregator existingGamesAggregator,
            IPostGameEditService postGameEditService,
            IExistingGamesHubBroadcaster existingGamesHubBroadcaster,
            IActiveLicenseProvider activeLicenseProvider,
            IApplicationMetadata applicationMetadata,
            IGameLifecycleManager gameLifecycleManager
        )
        {
            _configuration = configuration;
            _existingGamesAggregator = existingGamesAggregator;
            _existingGamesHubBroadcaster = existingGamesHubBroadcaster;
            _activeLicenseProvider = activeLicenseProvider;
            _applicationMetadata = applicationMetadata;
            _gameLifecycleManager = gameLifecycleManager;
            _postGameEditsService = postGameEditService;
        }

        public ExistingGame[] GetGames(RequestMetadata requestMetadata)
        {
            try
            {
                // Any exception, including one from ModelTranslator on an unmapped game state, is
                // logged in full here and replaced by a generic localized message for the caller.
                return _existingGamesAggregator.GetGames().Select(ModelTranslator.Translate).ToArray();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while retrieving existing games.");

                throw HubHelper.Failure(Resources.Couldn_t_get_list_of_existing_games);
            }
        }

        public async Task OpenGameForPostGameEdits(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                _logger.Notice("Opening game for post game edits. Fixture id: [{0}]...", fixtureId);
                
                // Runs before any remote call, so a refused permission stops the operation before
                // anything is loaded or broadcast.
                CheckIfPostGameEditsAreAllowed();

                _logger.Info("Opening game {0} for post game edits...", fixtureId);

                // Give a large finite timespan. If larger timespan is required, we are overfetching games from remote repo
                var cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromMinutes(10));
                // The token cancels ten minutes after creation. Unless it is one of the specific
                // types below, an exception raised by that cancellation is reported as a cloud
                // storage failure.
                await _postGameEditsService.LoadRemoteGame(fixtureId, fixtureId, cancellationTokenSource.Token).ConfigureAwait(false);

                _logger.Info("Game {0} imported for post game edits.", fixtureId);
                // Clients are refreshed only after a successful import, so they see the newly
                // loaded game in the list.
                _existingGamesHubBroadcaster.NotifyGamesUpdated();
            }
            catch (HubException)
            {
                // A HubException is rethrown unchanged so its message reaches the caller instead
                // of being replaced by the generic cloud-storage failure at the end.
                throw;
            }
            catch (GameNotFoundInRemoteStorageException ex)
            {
                // The two known remote-storage cases become specific localized messages naming the
                // fixture; every other exception falls through to the generic cloud-storage
                // failure.
                _logger.Info(ex, "Game with fixture id {0} was not found in remote storage.", fixtureId);

                throw HubHelper.Failure(string.Format(Resources.CannotOpenPostGameEditsFor_0_GameNotFound, fixtureId));
            }
            catch (GameNotFinalizedException ex)
            {
                _logger.Info(ex, "Game with fixture id {0} was not finalized in remote storage.", fixtureId);

                throw HubHelper.Failure(string.Format(Resources.CannotOpenPostGameEditsFor_0_GameNotFinalized, fixtureId));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Connection to Cloud Storage failed.");

                throw HubHelper.Failure(Resources.ConnectionToCloudStorageFailed);
            }
        }

        public async Task SubmitPostGameEdits(RequestMetadata requestMetadata, string fixtureId)
        {
            try
            {
                _logger.Notice("Submitting post game edits. Fixture id: [{0}]", fixtureId);
                CheckIfPostGameEditsAreAllowed();

                _logger.Info("Starting to submit post game edits for {0}...", fixtureId);

                // Give a large finite timespan. If larger timespan is required, we are overfetching games from remote repo
                var cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromMinutes(20));
                // Submitting is allowed twenty minutes before cancellation, twice the limit used
                // for opening; on timeout the resulting exception lands in the final catch and is
                // broadcast as a generic submit failure.
                await _postGameEditsService.SubmitPostGameEdit(fixtureId, cancellationToken: cancellationTokenSource.Token).ConfigureAwait(false);
                
                _logger.Info("Game {0} submitted events to remote data store after post-game editing.", fixtureId);

                // The game is closed only after the remote submit succeeded; if CloseGame throws,
                // clients receive an error notification even though the edits were already
                // submitted.
                _gameLifecycleManager.CloseGame(fixtureId);

                _existingGamesHubBroadcaster.NotifyPostGameEditFinished(fixtureId);
            }
            catch (GameNotFoundInRemoteStorageException ex)
            {
                // None of these handlers rethrow, so the hub call completes normally and the
                // outcome reaches clients only through NotifyPostGameEditFinished or
                // NotifyPostGameEditsErrorOccurred.
                _existingGamesHubBroadcaster.NotifyPostGameEditsErrorOccurred(
                    errorText: string.Format(Resources.CannotSubmitPostGameEditsFor_0_GameNotFound, fixtureId),
                    exceptionText: ex.Message
                );
                _logger.Error(ex, "Error while submitting post game edits, game not found {0}", fixtureId);
            }
            catch (DataMismatchException ex)
            {
                _existingGamesHubBroadcaster.NotifyPostGameEditsErrorOccurred(
                    errorText: string.Format(Resources.CannotSubmitPostGameEditsFor_0_GameContainsNewerVersionRemotely, fixtureId),
                    exceptionText: ex.Message
                );
                _logger.Error(ex, "Error while submitting post game edits, data mismatching {0}", fixtureId);
            }
            catch (HubException ex)
            {
                // A hub failure, such as the license refusal, already carries a user-facing
                // message, so that message becomes the error text and no exception text is sent.
                _existingGamesHubBroadcaster.NotifyPostGameEditsErrorOccurred(errorText: ex.Message, exceptionText: string.Empty);
                _logger.Error(ex, "Error while submitting post game edits {0}", fixtureId);
            }
            catch (Exception ex)
            {
                _existingGamesHubBroadcaster.NotifyPostGameEditsErrorOccurred(errorText: Resources.Cannot_submit_post_game_edits, ex.Message);
                _logger.Error(ex, "Error while submitting post game edits {0}", fixtureId);
            }
        }

        /// <summary>
        /// Edits are allowed with no license lookup when the application runs as support or the
        /// environment enables them. Only otherwise must the active license carry the
        /// AllowPostGameEdits option, and a missing option raises a hub failure.
        /// </summary>
        private void CheckIfPostGameEditsAreAllowed()
        {
            if (_applicationMetadata.IsSupport)
                return;

            if (_configuration.IsPostGameEditsEnabled)
                return;

            var license = _activeLicenseProvider.GetActiveLicense();
            if (!license.LicenseOptions.Enabled(Licensing.Contracts.LicenseOptionName.AllowPostGameEdits))
                throw HubHelper.Failure(Resources.Active_license_does_not_allow_post_game_edits);
        }
    }
}
