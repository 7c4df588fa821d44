/*
 * Sends fixture aggregates to one of two repositories. Fixtures that the game data manager reports
 * as test games go to the in-memory repository, and all others go to the persistent one. Get
 * chooses by its fixtureId argument, and Store chooses by the aggregate's own FixtureId.
 */
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure
{
    internal class RepositoryProxy: IAggregateRepository<Fixture, string>
    {
        #region Fields

        private readonly IGameDataManager _gameDataManager;
        private readonly IAggregateRepository<Fixture, string> _inMemoryRepo;
        private readonly IAggregateRepository<Fixture, string> _persistentRepo;

        #endregion

        #region Constructor

        public RepositoryProxy(IGameDataManager gameDataManager, IAggregateRepository<Fixture, string> inMemoryRepo, IAggregateRepository<Fixture, string> persistentRepo)
        {
            _gameDataManager = gameDataManager;
            _inMemoryRepo = inMemoryRepo;
            _persistentRepo = persistentRepo;
        }

        #endregion

        #region IAggregateRepository<Fixture, string>

        public Fixture Get(string fixtureId, string aggregateId)
        {
            return GetRepository(fixtureId).Get(fixtureId, aggregateId);
        }

        public void Store(AggregateRoot<string> aggregate)
        {
            GetRepository(aggregate.FixtureId).Store(aggregate);
        }

        public void Reset(string fixtureId, string aggregateId)
        {
            // Both arguments go unused: this overload clears both repositories in full, the same
            // as the parameterless Reset.
            Reset();
        }

        public void Reset()
        {
            _inMemoryRepo.Reset();
            _persistentRepo.Reset();
        }

        #endregion

        #region Private methods

        private IAggregateRepository<Fixture, string> GetRepository(string fixtureId)
        {
            // IsTestGame is asked on every call, so the choice always follows the game data
            // manager's current answer for that fixture.
            return _gameDataManager.IsTestGame(fixtureId) ? _inMemoryRepo : _persistentRepo;
        }

        #endregion
    }
}
