using System.Linq;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using LiteDB;

namespace QuadeTra.LiveStats.LocalStorage.LiteDB.Streaming
{
    /// <summary>
    /// Keeps one publish status per fixture, keyed by fixture id; library errors surface as
    /// LocalStorageException.
    /// </summary>
    public class LiteDbLiveStreamPublishStatusRepository<T> : ILiveStreamPublishStatusRepository<T>
        where T : LiveStreamPublishStatus
    {
        private const string CollectionName = "liveStreamPublishStatus";

        private readonly LiteDBRepository<LiveStreamPublishStatusEntry<T>> repository;

        public LiteDbLiveStreamPublishStatusRepository(string fileName, string password = null)
        {
            repository = new LiteDBRepository<LiveStreamPublishStatusEntry<T>>(
                fileName,
                CollectionName,
                password);
        }

        /// <summary>
        /// Gets all live streaming publish status entries
        /// </summary>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public T[] GetAll()
        {
            try
            {
                // Unwraps each stored entry so callers see only the status objects.
                return repository.GetAll().Select(x => x.Status).ToArray();
            }
            catch (LiteException ex)
            {
                throw new LocalStorageException(
                    $"Error occured when loading live stream publish status entries.",
                    ex);
            }
        }

        /// <summary>
        /// Stores a live streaming publish status entry
        /// </summary>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public void Store(T localGame)
        {
            try
            {
                // Translate sets the document id to the fixture id, so storing again for the same
                // fixture replaces the earlier entry.
                repository.Store(LiveStreamPublishStatusEntry<T>.Translate(localGame));
            }
            catch (LiteException ex)
            {
                // Only LiteException is wrapped; a null argument fails when its FixtureId is read
                // in this message, outside the wrapping.
                throw new LocalStorageException(
                    $"Error occured when storing live stream publish status entry for fixture {localGame.FixtureId}.",
                    ex);
            }
        }

        /// <summary>
        /// Deletes a live streaming publish status entry
        /// </summary>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public void Delete(string fixtureId)
        {
             try
             {
                 // Uses the fixture id as the document id, matching what Translate stored.
                 repository.Delete(fixtureId);
             }
             catch (LiteException ex)
             {
                 throw new LocalStorageException(
                     $"Error occured when deleting live stream publish status entry for fixture {fixtureId}.",
                     ex);
             }
         }

        /// <summary>
        /// Gets the live streaming publish status entry for given fixture.
        /// </summary>
        /// <returns>Returns <see cref="T"/> if has one.</returns>
        /// <exception cref="LocalStorageException">If an error occured.</exception>
        public T Get(string fixtureId)
        {
            try
            {
                // Returns null when no entry exists for the fixture.
                return repository.Get(fixtureId)?.Status;
            }
            catch (LiteException ex)
            {
                throw new LocalStorageException(
                    $"Error occured when loading live stream publish status entry for fixture {fixtureId}.",
                    ex);
            }
        }
    }
}
