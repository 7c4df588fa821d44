/*
 * Sends fixture aggregate operations to one of two repositories. Fixtures that the game data
 * manager reports as test games go to the in-memory repository, and all others go to the
 * persistent one. Each Get, Store and Reset that takes an id asks the game data manager again, so
 * a fixture's routing follows its current test-game status.
 */
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class RepositoryProxy : IAggregateRepository<Fixture, string>
    {
        private readonly IGameDataManager gameDataManager;
        private readonly IAggregateRepository<Fixture, string> inMemoryRepo;
        private readonly IAggregateRepository<Fixture, string> persistentRepo;

        public RepositoryProxy(IGameDataManager gameDataManager, IAggregateRepository<Fixture, string> inMemoryRepo, IAggregateRepository<Fixture, string> persistentRepo)
        {
            this.gameDataManager = gameDataManager;
            this.inMemoryRepo = inMemoryRepo;
            this.persistentRepo = persistentRepo;
        }

        public Fixture Get(string fixtureId, string aggregateId)
        {
            return GetRepository(fixtureId).Get(fixtureId, aggregateId);
        }

        public void Store(AggregateRoot<string> aggregate)
        {
            // Routing uses the aggregate's FixtureId, so an aggregate is stored where a Get with
            // the same fixture id will look for it.
            GetRepository(aggregate.FixtureId).Store(aggregate);
        }

        public void Reset(string fixtureId, string aggregateId)
        {
            GetRepository(fixtureId).Reset(fixtureId, aggregateId);
        }

        public void Reset()
        {
            // With no fixture id to route on, both stores are reset, the in-memory one first.
            inMemoryRepo.Reset();
            persistentRepo.Reset();
        }

        private IAggregateRepository<Fixture, string> GetRepository(string fixtureId)
        {
            return gameDataManager.IsTestGame(fixtureId) ? inMemoryRepo : persistentRepo;
        }
    }
}
