/*
 * Declares tracking of each fixture's last acknowledged message id, with listing and removal.
 */
namespace QuadeTra.LiveStats.Basketball.LocalStorage.Publishing
{
    public interface IFixturePublishStatusRepository
    {
        FixturePublishStatus[] GetAllFixturePublishStatuses();

        void RemoveFixturePublishStatus(string fixtureId);

        /// <summary>
        /// The nullable result lets callers tell an absent id apart from zero.
        /// </summary>
        int? GetLastAcknowledgedMessageId(string fixtureId);

        void UpdateLastAcknowledgedMessageId(string fixtureId, int lastAcknowledgedMessageId);
    }
}
