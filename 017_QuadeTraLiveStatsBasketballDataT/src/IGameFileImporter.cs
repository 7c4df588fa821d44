/*
 * Imports a GameFile locally, or as a remote game with a lock key and timestamp.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public interface IGameFileImporter
    {
        void Import(GameFile gameFile);

        void ImportRemoteGame(GameFile gameFile, Guid lockKey, DateTime remoteGameFileLastModificationTimeStampUtc);
    }
}
