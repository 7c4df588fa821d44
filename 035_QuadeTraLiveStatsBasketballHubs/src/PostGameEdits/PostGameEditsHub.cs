/*
 * SignalR hub that lets clients open a finished game for post-game edits and then submit those
 * edits. Both calls first check that the active license allows post-game edits. Opening
 * authenticates against the game, loads the remote copy and resets the existing-games aggregator.
 * Submitting counts free-throw flags, sends a confirm command through the game manager and then
 * pushes the edits to the remote store. The two calls report failures differently: opening throws
 * hub exceptions to the caller, while submitting turns every caught exception into an unsuccessful
 * result model.
 */
using QuadeTra.Logging;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Authentication.Exceptions;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using QuadeTra.LiveStats.Basketball.Hubs.PostGameEdits.Exceptions;
using QuadeTra.LiveStats.Basketball.Hubs.PostGameEdits.Models;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;
using QuadeTra.LiveStats.GameLifecycle.Remote;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Extensions;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions;
using QuadeTra.LiveStats.RemoteStorage.Exceptions;
using Microsoft.AspNetCore.SignalR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.PostGameEdits
{
    public class PostGameEditsHub : Hub
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<ExistingGamesHub>();

        private readonly IFlagsCounter _flagsCounter;
        private readonly GameManager _gameManager;
        private readonly IPostGameEditService _postGameEditsService;
        private readonly IActiveLicenseProvider _activeLicenseProvider;
        private readonly ExistingGamesReadModelAggregator _existingGamesReadModelAggregator;
        private readonly IAuthenticationService _authenticationService;

        public PostGameEditsHub(IFlagsCounter flagsCounter, GameManager gameManager, IPostGameEditService postGameEditsService, IActiveLicenseProvider activeLicenseProvider, ExistingGamesReadModelAggregator existingGamesReadModelAggregator, IAuthenticationService authenticationService)
        {
            _flagsCounter = flagsCounter;
            _gameManager = gameManager;
            _postGameEditsService = postGameEditsService;
            _activeLicenseProvider = activeLicenseProvider;
            _existingGamesReadModelAggregator = existingGamesReadModelAggregator;
            _authenticationService = authenticationService;
        }

        /// <summary>
        /// Returns a Completed match state for the fixture on success. A license refusal thrown by
        /// the check is not caught separately here, so it reaches the general handler and is
        /// wrapped as the generic open failure.
        /// </summary>
        public async Task<GameTransferResultViewModel> OpenMatchForPostGameEdits(RequestMetadata requestMetadata, string gameId)
        {
            _logger.Notice("Opening game for post game edits. Fixture id: [{0}]", gameId);

            try
            {
                CheckIfPostGameEditsAreAllowed();

                var correlationId = requestMetadata.CorrelationId.ToString();
                // One token with the open timeout covers both authentication and the remote load,
                // so the limit applies to their combined time.
                var cancellationSource = new CancellationTokenSource(TimeoutConstants.OpenPgeTimeout);

                await _authenticationService.Authenticate(gameId, requestMetadata.CorrelationId, cancellationSource.Token);

                // The game id is passed for two parameters of the load call.
                await _postGameEditsService.LoadRemoteGame(gameId, gameId, correlationId, cancellationSource.Token);

                // Runs only after the load succeeds, so a failed load leaves the aggregator
                // untouched.
                _existingGamesReadModelAggregator.ResetGames();

                return new GameTransferResultViewModel
                {
                    MatchState = MatchStateDto.Completed,
                    FixtureId = gameId
                };
            }
            catch(StreamKeyAuthenticationException e)
            {
                // A failed stream-key authentication is logged at Info, not Error, and the client
                // is told only that the game could not be found.
                _logger.Info(e, "[{0}] Game authentication failed.", gameId);
                throw HubHelper.Failure(Resources.Couldn_t_find_the_game);
            }
            catch (HubException ex)
            {
                _logger.Error(ex, "[{0}] Error while importing game for post game edits.", gameId);
                // Hub exceptions already carry a message meant for the client, so they are
                // rethrown unchanged and not wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "[{0}] Error while importing game for post game edits.", gameId);
                // Any other failure is wrapped in a generic hub failure that keeps the original
                // exception as its cause.
                throw HubHelper.Failure(Resources.Couldn_t_open_match_for_post_game_edits, ex);
            }
        }

        /// <summary>
        /// Never throws for the handled cases. Each known exception maps to a specific unsuccessful
        /// result, and anything else is logged and returned with a generic message.
        /// </summary>
        public async Task<PostGameEditsResultModel> SubmitPostGameEdits(RequestMetadata requestMetadata, string fixtureId)
        {
            _logger.Notice("[{0}] Submitting post game edits.", fixtureId);

            try
            {
                CheckIfPostGameEditsAreAllowed();

                // The flag count is read before the confirm command is built, because the command
                // carries this count.
                var freeThrowFlagsCount = _flagsCounter.GetFlagCount(fixtureId, true);
                var correlationId = requestMetadata.CorrelationId.ToString();
                // This token is passed only to the remote submission; the confirm command is sent
                // without it.
                var cancellationSource = new CancellationTokenSource(TimeoutConstants.SubmitPgeTimeout);

                // The confirm command is sent and awaited before the remote submit, so an error in
                // submission can arrive after the command has already been sent.
                await _gameManager.SendCommand(new ConfirmPostGameEditsCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, freeThrowFlagsCount));
                await _postGameEditsService.SubmitPostGameEdit(fixtureId, correlationId, cancellationSource.Token);

                return new PostGameEditsResultModel
                {
                    IsSuccessful = true
                };
            }
            catch (NotFoundException)
            {
                return new PostGameEditsResultModel
                {
                    IsSuccessful = false,
                    Message = Resources.CannotSubmitPostGameEditsFor_0_GameNotFound
                };
            }
            catch (DataMismatchException e)
            {
                // A newer remote version blocks the submission. It is logged at Error and reported
                // to the client.
                _logger.Error(Resources.CannotSubmitPostGameEditsFor_0_GameContainsNewerVersionRemotely, e);
                return new PostGameEditsResultModel
                {
                    IsSuccessful = false,
                    Message = Resources.CannotSubmitPostGameEditsFor_0_GameContainsNewerVersionRemotely
                };
            }
            catch (PostGameEditsNotAllowedByLicenseException)
            {
                return new PostGameEditsResultModel
                {
                    IsSuccessful = false,
                    Message = Resources.Active_license_does_not_allow_post_game_edits
                };
            }
            catch (PostGameEditsAlreadyInProgressException)
            {
                return new PostGameEditsResultModel
                {
                    IsSuccessful = false,
                    Message = string.Format(Resources.Cannot_submit_post_game_edits_for__0___Submitting_post_game_edits_is_currently_in_progress, fixtureId)
                };
            }
            catch (TimeoutException)
            {
                return new PostGameEditsResultModel
                {
                    IsSuccessful = false,
                    Message = Resources.Cannot_Submit_Post_Game_Edits_SE_Timeout
                };
            }
            catch (Exception ex)
            {
                // The catch-all comes last so the specific handlers above take precedence. It logs
                // the exception and returns a generic message that includes the fixture id.
                _logger.Error(ex, "[{0}] Error while submitting post game edits.", fixtureId);

                return new PostGameEditsResultModel { IsSuccessful = false, Message = "Error while submitting post game edits " + fixtureId };
            }
        }

        /// <summary>
        /// Both hub methods call this first, before any authentication, loading or command work, so
        /// a refused license stops them without side effects.
        /// </summary>
        private void CheckIfPostGameEditsAreAllowed()
        {
            var license = _activeLicenseProvider.GetActiveLicense();
            if(!license.Allow(LicenseOptionName.AllowPostGameEdits))
            {
                throw new PostGameEditsNotAllowedByLicenseException();
            }
        }
    }
}
