/*
 * Keeps the cached list of local games in step with the game event stream, covering team names,
 * competition details, game state and name format. The constructor registers a handler for each
 * event type and loads the games. Old V1 detail events are converted to V2 through the backwards
 * resolver, so both versions share one handler. Every change goes through UpdateGameInfo. It
 * ignores test games, applies the change to the cached provider and, unless the fixture is being
 * rebootstrapped, stamps the last access date and persists the game. The per-fixture
 * ExistingGamesValue stores only how the match finished, so a later completion event can tell an
 * early end from a regular one. The class also answers IExistingGameProvider reads by delegating
 * to the cache, and raises NameFormatUpdated after a format change.
 */
using System;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication.MetadataUpdatedHandling;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;

namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames
{
    public sealed class ExistingGamesReadModelAggregator : ReadModelAggregator<ExistingGamesValue>, IExistingGameProvider, INameFormatProvider
    {
        private readonly IGameDataManager _gameDataManager;
        /// <summary>
        /// The shared cache that every read and write in this class goes through.
        /// </summary>
        private readonly CachedExistingGamesProvider _gamesProvider;
        private readonly IEventBackwardsResolver _eventBackwardsResolver;

        public event EventHandler<NameFormatUpdatedEventArgs> NameFormatUpdated;

        public ExistingGamesReadModelAggregator(
                                                IEventStreamSubscriber eventStreamSubscriber,
                                                IGameDataManager gameDataManager,
                                                CachedExistingGamesProvider gamesProvider,
                                                IEventBackwardsResolver eventBackwardsResolver)
            : base(eventStreamSubscriber)
        {
            _gameDataManager = gameDataManager;
            _gamesProvider = gamesProvider;
            _eventBackwardsResolver = eventBackwardsResolver;

            Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, OnTeamInformationUpdated);
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDtoV2>(this, OnTeamInformationUpdated);
            Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, OnGeneralInfoUpdated);
            Dispatcher.Register<GeneralGameDetailsUpdatedEventDtoV2>(this, OnGeneralInfoUpdated);
            Dispatcher.Register<FixtureClearedEventDto>(this, OnFixtureCleared);
            Dispatcher.Register<PregameStartedEventDto>(this, OnPregameStarted);
            Dispatcher.Register<MatchStartedEventDto>(this, OnMatchStarted);
            Dispatcher.Register<MatchCancelledEventDto>(this, OnMatchCancelled);
            Dispatcher.Register<MatchFinishedEventDto>(this, OnMatchFinished);
            Dispatcher.Register<MatchEarlyFinishedEventDto>(this, OnMatchEarlyFinished);
            Dispatcher.Register<MatchCompletedEventDto>(this, OnMatchCompleted);

            // Loads the cache at construction so reads work before any event arrives.
            ResetGames();
        }

        #region Events Handlers

        private void OnFixtureCleared(FixtureClearedEventDto @event)
        {
            // A cleared fixture reloads the whole cache instead of removing a single entry.
            ResetGames();
        }

        private void OnPregameStarted(PregameStartedEventDto @event)
        {
            UpdateGameState(@event.FixtureId, GameState.PreGame);
        }

        private void OnMatchStarted(MatchStartedEventDto @event)
        {
            UpdateGameState(@event.FixtureId, GameState.InGame);
        }

        private void OnMatchCancelled(MatchCancelledEventDto @event)
        {
            UpdateGameState(@event.FixtureId, GameState.Cancelled);
        }

        private void OnMatchFinished(MatchFinishedEventDto @event)
        {
            // MatchFinish is stored on the aggregated value before the state update, and this
            // happens even for test games, because the test-game check only runs inside
            // UpdateGameInfo.
            GetOrCreateAggregatedValue(@event.FixtureId).MatchFinish = FinishStateDto.Regular;
            UpdateGameState(@event.FixtureId, GameState.Finished);
        }

        private void OnMatchEarlyFinished(MatchEarlyFinishedEventDto @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId).MatchFinish = FinishStateDto.Early;
            UpdateGameState(@event.FixtureId, GameState.Finished);
        }

        /// <summary>
        /// An early finish must have been seen first for this fixture. Otherwise MatchFinish keeps
        /// its default value and the game ends as Completed.
        /// </summary>
        private void OnMatchCompleted(MatchCompletedEventDto @event)
        {
            // For example, MatchEarlyFinished followed by MatchCompleted gives EndedEarly, while
            // MatchFinished followed by MatchCompleted gives Completed.
            var existimgValue = GetOrCreateAggregatedValue(@event.FixtureId);
            UpdateGameState(@event.FixtureId, existimgValue.MatchFinish == FinishStateDto.Early
                                                  ? GameState.EndedEarly
                                                  : GameState.Completed);
        }

        private void UpdateGameState(string fixtureId, GameState matchState)
        {
            // The callback receives the cache provider and sets the new state for this fixture.
            UpdateGameInfo(fixtureId, existingGamesProvider => existingGamesProvider.UpdateGameMode(fixtureId, matchState));
        }

        #endregion

        public void ResetGames()
        {
            _gamesProvider.ReloadGames();
        }

        #region Implementation of IExistingGameProvider

        public LocalGame[] GetGames()
        {
            return _gamesProvider.GetGames();
        }

        public LocalGame GetGame(string fixtureId)
        {
            return _gamesProvider.GetGame(fixtureId);
        }

        public bool IsRemoteGame(string fixtureId)
        {
            return  _gamesProvider.IsRemoteGame(fixtureId);
        }

        public void SetDisplayNamesFormat(string fixtureId, NamesFormat format)
        {
            // The event fires after the update call even for test games, whose update
            // UpdateGameInfo skips.
            UpdateGameInfo(fixtureId, game => game.UpdateDisplayNamesFormat(fixtureId, format));
            NameFormatUpdated?.Invoke(this, new NameFormatUpdatedEventArgs(fixtureId, format));
        }

        public void SetLocalData(string fixtureId, Action<LocalData> update)
        {
            UpdateGameInfo(fixtureId, game => game.UpdateLocalData(fixtureId, update));
        }

        public void SetLastAccessedRemoteDate(string fixtureId, DateTime lastAccessedTimeUtc)
        {
            UpdateGameInfo(fixtureId, game => game.UpdateLastAccessedRemoteDate(fixtureId, lastAccessedTimeUtc));
        }

        #endregion

        private void OnGeneralInfoUpdated(GeneralGameDetailsUpdatedEventDto @event)
        {
            // The V1 event is converted to V2 and passed to the overload below, so both versions
            // use one update path.
            OnGeneralInfoUpdated(_eventBackwardsResolver.ResolveGameDetails(@event));
        }

        private void OnGeneralInfoUpdated(GeneralGameDetailsUpdatedEventDtoV2 @event)
        {
            UpdateGameInfo(@event.FixtureId, gamesValue =>
                                              {
                                                  var gameDetails = @event.GameDetails;                                                  
                                                  // A missing ScheduledOn becomes default(DateTime) in
                                                  // the cache.
                                                  gamesValue.UpdateGameCompetitionData(@event.FixtureId, gameDetails.GameNumber,
                                                      gameDetails.CompetitionName, gameDetails.ScheduledOn.GetValueOrDefault());
                                              });
        }

        private void OnTeamInformationUpdated(TeamGeneralInfoUpdatedEventDto @event)
        {
            // Resolved to V2 in the same way, so team updates share one code path.
            OnTeamInformationUpdated(_eventBackwardsResolver.ResolveTeamDetails(@event));
        }

        private void OnTeamInformationUpdated(TeamGeneralInfoUpdatedEventDtoV2 @event)
        {
            UpdateGameInfo(@event.FixtureId, existingGamesProvider =>
                                            {
                                                var teamInfo = @event.TeamInfo;
                                                existingGamesProvider.UpdateGameTeamName(@event.FixtureId, @event.TeamId, teamInfo.Name, teamInfo.ShortCode);
                                            });
        }

        /// <summary>
        /// Skips test games; for other fixtures it reloads the whole cache once rebootstrapping
        /// ends.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, ExistingGamesValue aggregatedValue)
        {
            if (_gameDataManager.IsTestGame(fixtureId))
            {
                return;
            }

            _gamesProvider.ReloadGames();
        }

        private void UpdateGameInfo(string fixtureId, Action<CachedExistingGamesProvider> updateAction)
        {
            if (_gameDataManager.IsTestGame(fixtureId))
            {
                return;
            }

            // Creating the aggregated value here lets its IsRebootstrapping flag be read below.
            var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            // The change is applied to the in-memory cache even while rebootstrapping; only the
            // stamping and saving below are skipped.
            updateAction(_gamesProvider);

            if (aggregatedValue.IsRebootstrapping) // If we are reloading events we should not save
            {
                return;
            }

            // The last access date is stamped before storing, so the persisted record includes it.
            _gamesProvider.UpdateGameLastAccessDate(fixtureId);
            _gamesProvider.StoreInPersistentStorage(fixtureId);
        }
    }
}
