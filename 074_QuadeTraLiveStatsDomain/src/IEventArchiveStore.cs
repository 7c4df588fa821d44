/*
 * Contract for archiving by fixture id.
 */
namespace QuadeTra.LiveStats.Domain;

public interface IEventArchiveStore
{
    void Archive(string fixtureId);
}
