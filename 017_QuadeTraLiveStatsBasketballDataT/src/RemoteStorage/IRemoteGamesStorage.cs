/*
 * Remote store for game files: fetch with or without a lock owner, publish under a lock owner or
 * with a modification timestamp, and read the last-modified time.
 */
using System;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteStorage
{
    public interface IRemoteGamesStorage
    {
        Task<RemoteGameFile> GetGame(string fixtureId, Guid lockedById);
        Task<RemoteGameFile> GetGame(string fixtureId);
        Task PublishGame(GameFile gameFile, Guid lockedById);
        Task PublishGame(GameFile gameFile, DateTime lastFileModificationTimeStampUtc);
        Task<DateTime> GetLastModifiedDate(string fixtureId);

    }
}
