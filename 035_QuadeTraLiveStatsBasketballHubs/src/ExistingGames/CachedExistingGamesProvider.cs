/*
 * Keeps an in-memory map from fixture id to LocalGame. The map is filled from the game data
 * manager's non-archived games and grows one game at a time when a lookup misses. Every update
 * method finds its game through GetGame and changes that cached object in place. Nothing reaches
 * the repository until StoreInPersistentStorage is called for the fixture. The whole map is
 * replaced by ReloadGames, which runs on each GetGames call when reloadGamesOnGet is set and
 * whenever the lifecycle tracker raises GameDeleted. Dispose removes that event handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.GameLifecycle;
using QuadeTra.LiveStats.GameLifecycle.Models.Arguments;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames
{
    public class CachedExistingGamesProvider : IDisposable
    {
        private readonly ILocalGameRepository _localGameRepository;
        private readonly IGameDataManager _gameDataManager;
        private readonly IGameLifecycleTracker _gameLifecycleTracker;
        /// <summary>
        /// When true, every GetGames call rebuilds the map from the data manager before returning,
        /// instead of serving what is already cached.
        /// </summary>
        private readonly bool _reloadGamesOnGet;
        /// <summary>
        /// Guards reading, swapping and inserting into the _games dictionary. Changes to the
        /// LocalGame objects themselves happen outside this lock.
        /// </summary>
        private readonly object _gamesLock = new object();
        /// <summary>
        /// Keyed by FixtureId. ReloadGames replaces the reference rather than clearing it, so a
        /// reader holding the lock sees either the whole old map or the whole new one.
        /// </summary>
        private Dictionary<string, LocalGame> _games = new Dictionary<string, LocalGame>();

        public CachedExistingGamesProvider(ILocalGameRepository localGameRepository, IGameDataManager gameDataManager, IGameLifecycleTracker gameLifecycleTracker, bool reloadGamesOnGet)
        {
            _localGameRepository = localGameRepository;
            _gameDataManager = gameDataManager;
            _gameLifecycleTracker = gameLifecycleTracker;
            _reloadGamesOnGet = reloadGamesOnGet;

            // Keeps the cache in step with deletions. By standard event semantics the tracker
            // holds a reference to this provider until Dispose unsubscribes.
            _gameLifecycleTracker.GameDeleted += OnGameDeleted;
        }

        public LocalGame[] GetGames()
        {
            if (_reloadGamesOnGet)
            {
                ReloadGames();
            }

            lock (_gamesLock)
            {
                // Values are copied into an array while the lock is held, so the caller can
                // enumerate the result while other threads insert into the map.
                return _games.Values.ToArray();
            }
        }

        public void ReloadGames()
        {
            // Builds the new map outside the lock so the data-manager call does not block lookups.
            // If two games share a FixtureId, the later one overwrites the earlier.
            var games = new Dictionary<string, LocalGame>();
            var allGames = _gameDataManager.GetNonArchivedGames();
            foreach (var game in allGames)
            {
                games[game.FixtureId] = game;
            }

            lock (_gamesLock)
            {
                // A single reference swap under the lock. Entries that GetGame added since the
                // last reload disappear unless the data manager returns them again.
                _games = games;
            }
        }

        public bool IsRemoteGame(string fixtureId)
        {
            // Goes through GetGame, so an unknown fixture throws there rather than returning
            // false.
            return GetGame(fixtureId).GameKind == GameKind.Remote;
        }

        public void UpdateGameCompetitionData(string fixtureId, string gameNumber, string competitionName, DateTime scheduledDate)
        {
            var game = GetGame(fixtureId);
            game.CompetitionName = competitionName;
            game.ScheduledDate = scheduledDate;
            game.GameId = gameNumber;
        }

        public void UpdateGameLastAccessDate(string fixtureId)
        {
            var game = GetGame(fixtureId);
            // Uses the synchronized clock rather than the local machine time.
            game.LastUpdatedAtUtc = SynchronizedDateTime.GetUtcNow();
        }

        public void UpdateGameTeamName(string fixtureId, DataContracts.TeamIdDto teamId, string teamName, string teamCode)
        {
            var game = GetGame(fixtureId);
            switch (teamId)
            {
                case DataContracts.TeamIdDto.Team1:
                    game.TeamOneName = teamName;
                    game.TeamOneCode = teamCode;
                    break;
                case DataContracts.TeamIdDto.Team2:
                    game.TeamTwoName = teamName;
                    game.TeamTwoCode = teamCode;
                    break;
                default:
                    // GetGame has already run, but no field has been changed when this throws.
                    throw new NotSupportedException($"Team id {teamId} is not supported");
            }
        }

        public void UpdateGameMode(string fixtureId, GameState mode)
        {
            var game = GetGame(fixtureId);
            game.GameState = mode;
        }

        public void UpdateLastAccessedRemoteDate(string fixtureId, DateTime lastAccessedTimeUtc)
        {
            var game = GetGame(fixtureId);
            game.RemoteGameLastUpdatedAtUtc = lastAccessedTimeUtc;
        }

        public void UpdateDisplayNamesFormat(string fixtureId, DataContracts.NamesFormat format)
        {
            var game = GetGame(fixtureId);
            switch (format)
            {
                case DataContracts.NamesFormat.Local:
                    game.UiNamesFormat = LiveStats.LocalStorage.NamesFormat.Local;
                    break;
                case DataContracts.NamesFormat.International:
                    game.UiNamesFormat = LiveStats.LocalStorage.NamesFormat.International;
                    break;
                default:
                    // Only the two known formats are mapped to the storage enum. Any other value
                    // throws and leaves the game unchanged.
                    throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }
        }

        public void UpdateLocalData(string fixtureId, Action<LocalData> update)
        {
            var game = GetGame(fixtureId);
            // If the game has no LocalData yet, a fresh instance is created. SetSportData then
            // writes it back, so the callback's edits are kept in both cases.
            var localData = game.GetSportData<LocalData>() ?? new LocalData();
            update(localData);
            game.SetSportData(localData);
        }

        public void StoreInPersistentStorage(string fixtureId)
        {
            var game = GetGame(fixtureId);
            // The only call in this class that persists. The update methods above change only the
            // cached object.
            _localGameRepository.Store(game);
        }

        public LocalGame GetGame(string fixtureId)
        {
            LocalGame game;
            lock (_gamesLock)
            {
                // Fast path: a cached game is returned without calling the data manager.
                if (_games.TryGetValue(fixtureId, out game))
                    return game;
            }

            // On a miss the game is loaded outside the lock, so other lookups are not blocked
            // during the load.
            game = _gameDataManager.GetGame(fixtureId);
            if (game == null)
                throw new Exception($"Game with fixtureId {fixtureId} was not created.");

            lock (_gamesLock)
            {
                // A second check, because another thread may have cached the same fixture during
                // the load. Its instance wins, so every caller shares one object and updates are
                // not split across copies.
                if (_games.TryGetValue(fixtureId, out var cachedGame))
                    return cachedGame;
                _games[fixtureId] = game;
                return game;
            }
        }

        private void OnGameDeleted(object sender, GameEventArgs e)
        {
            // The event arguments are not read. The whole map is rebuilt rather than one entry
            // being removed.
            ReloadGames();
        }

        public void Dispose()
        {
            _gameLifecycleTracker.GameDeleted -= OnGameDeleted;
        }
    }
}
