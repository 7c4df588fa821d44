/*
 * Fronts local game storage: lists archived and non-archived games, creates manual games, and
 * answers whether a fixture is remote, a test game, or which fixture a test game came from. A test
 * game gets its id from the test-game manager, then receives deep copies of the source's persisted
 * events, retagged with that id, in the in-memory event store. Deleting it clears both that store
 * and the manager's slot.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using ReportsSettings = QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.Synchronization.Time;
using Newtonsoft.Json;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.LocalStorage
{
    public sealed class GameDataManager : IGameDataManager
    {
        private readonly ILocalGameRepository _localGameRepository;
        private readonly ReportsSettings.IReportsSettingsRepository _reportsSettingsRepository;
        private readonly IEventStore _eventStore;
        private readonly IEventStore _inMemoryEventStore;
        private readonly ITestGameDataManager _testGameDataManager;

        public GameDataManager(ILocalGameRepository localGameRepository, ReportsSettings.IReportsSettingsRepository reportsSettingsRepository, IEventStore eventStore, IEventStore inMemoryEventStore, ITestGameDataManager testGameDataManager)
        {
            Guard.ArgumentNotNull(localGameRepository, nameof(localGameRepository));
            Guard.ArgumentNotNull(eventStore, nameof(eventStore));
            Guard.ArgumentNotNull(inMemoryEventStore, nameof(inMemoryEventStore));
            _localGameRepository = localGameRepository;
            _reportsSettingsRepository = reportsSettingsRepository;
            _eventStore = eventStore;
            _inMemoryEventStore = inMemoryEventStore;
            _testGameDataManager = testGameDataManager;
        }

        /// <summary>
        /// The fixture id is used only to drop in-memory events; the test-game slot is cleared
        /// whichever id is passed.
        /// </summary>
        public void DeleteTestGame(string fixtureId)
        {
            _inMemoryEventStore.Delete(fixtureId);
            _testGameDataManager.DeleteTestGame();
        }

        public LocalGame[] GetArchivedGames()
        {
            // A game counts as archived when ArchivedTime has any value, and GetNonArchivedGames
            // takes the exact complement, so each stored game lands in one of the two lists.
            return _localGameRepository.GetAll().Where(game => game.ArchivedTime.HasValue).ToArray();
        }

        public LocalGame[] GetNonArchivedGames()
        {
            return _localGameRepository.GetAll().Where(game => !game.ArchivedTime.HasValue).ToArray();
        }

        public LocalGame GetGame(string fixtureId)
        {
            return _localGameRepository.Get(fixtureId);
        }

        public string CreateTestGame(string fromFixtureId)
        {
            // The test-game manager overwrites FixtureId, GameKind and LastUpdatedAtUtc on the
            // LocalGame handed to it, and uses empty reports settings when the source has none.
            var testFixtureId = _testGameDataManager.CreateTestGame(fromFixtureId, _localGameRepository.Get(fromFixtureId), _reportsSettingsRepository.Get(fromFixtureId));
            var events = GetClonedEvents(fromFixtureId);

            // Retagging touches only the cloned events, so events in the persistent store keep the
            // source fixture id.
            foreach (var @event in events)
            {
                @event.FixtureId = testFixtureId;
            }

            _inMemoryEventStore.Store(testFixtureId, events.ToArray());

            return testFixtureId;
        }

        private Event[] GetClonedEvents(string fixtureId)
        {
            var events = _eventStore.Load(fixtureId);
            // TypeNameHandling.All writes each object's concrete type into the JSON, so the round
            // trip rebuilds derived event types rather than plain Event instances.
            var serializerSettings = new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.All };
            return JsonConvert.DeserializeObject<Event[]>(JsonConvert.SerializeObject(events, serializerSettings), serializerSettings);
        }

        public void CreateManualGame(string fixtureId)
        {
            _localGameRepository.Store(new LocalGame
            {
                FixtureId = fixtureId,
                StreamKey = fixtureId,
                GameKind = GameKind.Manual,
                LastUpdatedAtUtc = SynchronizedDateTime.GetUtcNow()
            });
        }

        public bool IsTestGame(string fixtureId)
        {
            return _testGameDataManager.IsTestGame(fixtureId);
        }

        public bool IsRemoteGame(string fixtureId)
        {
            var localGame = _localGameRepository.Get(fixtureId);
            // A fixture with no stored game gives null here, and null compared with Remote is
            // false.
            return localGame?.GameKind == GameKind.Remote;
        }

        public string GetOriginalFixtureId(string fixtureId)
        {
            // Only the current test game's id maps to another id; every other id, known or not,
            // comes back unchanged.
            if (!_testGameDataManager.IsTestGame(fixtureId))
            {
                return fixtureId;
            }

            return _testGameDataManager.GetTestGame().OriginalFixtureId;
        }
    }
}
