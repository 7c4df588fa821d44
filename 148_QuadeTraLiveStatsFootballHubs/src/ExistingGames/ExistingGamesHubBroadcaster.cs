/*
 * Pushes existing-game updates and post-game edit results to clients of ExistingGamesHub through
 * the base broadcaster's CallOnClients. It also converts stored LocalGame records into the
 * client-facing ExistingGame model. ModelTranslator is shared with the hub, which uses it for
 * GetGames, while the parameterless NotifyGamesUpdated uses it to rebuild the whole list from the
 * local repository.
 */
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LocalGames.Extensions;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Football.Hubs.ExistingGames
{
    public class ExistingGamesHubBroadcaster : HubBroadcaster<ExistingGamesHub, IExistingGamesHubClient>,
        IExistingGamesHubBroadcaster
    {
        private readonly ILocalGameRepository _localGamesRepository;

        public ExistingGamesHubBroadcaster(IHubContext<ExistingGamesHub, IExistingGamesHubClient> context,
            ILocalGameRepository localGamesRepository) : base(context)
        {
            // Guard.ArgumentNotNull checks the repository at construction, since the parameterless
            // NotifyGamesUpdated depends on it.
            Guard.ArgumentNotNull(localGamesRepository, nameof(localGamesRepository));

            _localGamesRepository = localGamesRepository;
        }

        public void NotifyGamesUpdated(ExistingGame[] games)
        {
            CallOnClients(client =>
                client.OnExistingGamesUpdated(games));
        }

        /// <summary>
        /// Reads every game from local storage and translates it, so each call sends the full
        /// current list rather than a change; an unmapped game state makes the translation throw
        /// before any client is called.
        /// </summary>
        public void NotifyGamesUpdated()
        {
            var games = _localGamesRepository.GetAll()
                .Select(ModelTranslator.Translate).ToArray();

            CallOnClients(client =>
                client.OnExistingGamesUpdated(games));
        }

        public void NotifyPostGameEditFinished(string fixtureId)
        {
            CallOnClients(client =>
                client.OnPostGameEditFinished(fixtureId));
        }

        public void NotifyPostGameEditsErrorOccurred(string errorText, string exceptionText)
        {
            CallOnClients(client =>
                client.OnPostGameEditsErrorOccurred(errorText, exceptionText));
        }
    }

    internal static class ModelTranslator
    {
        /// <summary>
        /// Copies the listing fields unchanged and converts the storage game state to the hub's
        /// phase model. It marks a game as loaded for post-game edits when IsRemoteKind returns
        /// true for the record.
        /// </summary>
        public static ExistingGame Translate(LocalGame localGame)
        {
            var matchState = localGame.GameState;
            return new ExistingGame
            {
                FixtureId = localGame.FixtureId,
                CompetitionName = localGame.CompetitionName,
                LastUpdatedOn = localGame.LastUpdatedAtUtc,
                ScheduledDate = localGame.ScheduledDate,
                TeamOneName = localGame.TeamOneName,
                TeamTwoName = localGame.TeamTwoName,
                GameState = Translate(matchState),
                IsLoadedForPostGameEdits = localGame.IsRemoteKind()
            };
        }

        /// <summary>
        /// Maps the setup-event role to the hub role one to one; any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static StatisticianRole Translate(
            Domain.Events.Setup.Models.StatisticianRole statisticianRole)
        {
            switch (statisticianRole)
            {
                case Domain.Events.Setup.Models.StatisticianRole.Operator:
                    return StatisticianRole.Operator;
                case Domain.Events.Setup.Models.StatisticianRole.Caller:
                    return StatisticianRole.Caller;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(statisticianRole), statisticianRole, null);
            }
        }

        /// <summary>
        /// Maps each of the six stored states to the phase state of the same name. A state added to
        /// the storage enum without a case here throws, which fails any listing containing such a
        /// game.
        /// </summary>
        private static Games.Models.Phases.GameState Translate(LiveStats.Models.GameState matchState)
        {
            switch (matchState)
            {
                case LiveStats.Models.GameState.NotStarted:
                    return Games.Models.Phases.GameState.NotStarted;
                case LiveStats.Models.GameState.SetupCompleted:
                    return Games.Models.Phases.GameState.SetupCompleted;
                case LiveStats.Models.GameState.InProgress:
                    return Games.Models.Phases.GameState.InProgress;
                case LiveStats.Models.GameState.Abandoned:
                    return Games.Models.Phases.GameState.Abandoned;
                case LiveStats.Models.GameState.Finished:
                    return Games.Models.Phases.GameState.Finished;
                case LiveStats.Models.GameState.Completed:
                    return Games.Models.Phases.GameState.Completed;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(matchState), matchState, null);
            }
        }
    }
}
