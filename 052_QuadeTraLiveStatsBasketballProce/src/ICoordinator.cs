/*
 * Contract for running a fixture's steps under one correlation id.
 */
namespace QuadeTra.LiveStats.Basketball.ProcessManagers
{
    public interface ICoordinator
    {
        Task ExecuteAsync(string fixtureId, Guid correlationId);
    }
}
