/*
 * Contract for listing and removing per-fixture publish statuses and for reading or updating a
 * fixture's last acknowledged message id, which may be null.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Publishing
{
    public interface IFixturePublishStatusRepository
    {
        FixturePublishStatus[] GetAllFixturePublishStatuses();

        void RemoveFixturePublishStatus(string fixtureId);

        int? GetLastAcknowledgedMessageId(string fixtureId);

        void UpdateLastAcknowledgedMessageId(string fixtureId, int lastAcknowledgedMessageId);
    }
}
