/*
 * Loads a Fixture by passing its id as both arguments of the repository's two-argument Get.
 */
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.Extensions
{
    internal static class RepositoryExtensions
    {
        public static Fixture Get(this IAggregateRepository<Fixture, string> repository, string fixtureId) =>
            repository.Get(fixtureId, fixtureId);
    }
}
