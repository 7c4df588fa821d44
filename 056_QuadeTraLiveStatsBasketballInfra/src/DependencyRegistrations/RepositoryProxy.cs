/*
 * Chooses a fixture repository per call: fixtures that the game data manager reports as test games
 * go to the in-memory repository, and all others go to the persistent one. Get and Store route on
 * the fixture id. Reset clears both repositories completely.
 */
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    internal class RepositoryProxy : IAggregateRepository<Fixture, string>
    {
        private readonly IGameDataManager _gameDataManager;
        private readonly IAggregateRepository<Fixture, string> _inMemoryRepo;
        private readonly IAggregateRepository<Fixture, string> _persistentRepo;

        public RepositoryProxy(
            IGameDataManager gameDataManager,
            IAggregateRepository<Fixture, string> inMemoryRepo,
            IAggregateRepository<Fixture, string> persistentRepo)
        {
            _gameDataManager = gameDataManager;
            _inMemoryRepo = inMemoryRepo;
            _persistentRepo = persistentRepo;
        }

        public Fixture Get(string fixtureId, string aggregateId)
        {
            return GetRepository(fixtureId).Get(fixtureId, aggregateId);
        }

        /// <summary>
        /// Routing uses the aggregate's own FixtureId, and the cast reaches the Store defined on
        /// the string-keyed repository interface.
        /// </summary>
        public void Store(AggregateRoot<string> aggregate)
        {
            ((IAggregateRepository<string>)GetRepository(aggregate.FixtureId)).Store(aggregate);
        }

        /// <summary>
        /// Delegates to the parameterless Reset, so both whole repositories are cleared, not just
        /// one aggregate.
        /// </summary>
        public void Reset(string fixtureId, string aggregateId)
        {
            Reset();
        }

        public void Reset()
        {
            ((IAggregateRepository<string>)_inMemoryRepo).Reset();
            ((IAggregateRepository<string>)_persistentRepo).Reset();
        }

        /// <summary>
        /// A test game returns the in-memory store, so its data never reaches the persistent
        /// repository.
        /// </summary>
        private IAggregateRepository<Fixture, string> GetRepository(string fixtureId)
        {
            if (_gameDataManager.IsTestGame(fixtureId))
            {
                return _inMemoryRepo;
            }

            return _persistentRepo;
        }
    }
}
