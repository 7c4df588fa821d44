/*
 * Lets callers load a Fixture by id alone by passing fixtureId as both arguments of the
 * repository's two-argument Get.
 */
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.Extensions
{
    public static class RepositoryExtensions
    {
        public static Fixture Get(this IAggregateRepository<Fixture, string> repository, string fixtureId) => repository.Get(fixtureId, fixtureId);
    }
}
