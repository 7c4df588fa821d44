/*
 * Immutable result of a remote fetch: the game file, its last modification time in UTC, and an
 * optional lock owner id.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteStorage
{
    public class RemoteGameFile
    {
        public GameFile GameData { get; }
        public DateTime LastFileModificationDateUtc { get; }
        public Guid? LockedBy { get; }

        public RemoteGameFile(GameFile gameData, DateTime lastFileModificationDateUtc, Guid? lockedBy)
        {
            GameData = gameData;
            LastFileModificationDateUtc = lastFileModificationDateUtc;
            LockedBy = lockedBy;
        }
    }
}
