/*
 * Imports game files; the remote variant also takes the remote file's last modification time in
 * UTC.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public interface IGameFileImporter
    {
        void Import(GameFile gameFile);
        void ImportRemoteGame(GameFile gameFile, DateTime remoteGameFileLastModificationTimeStampUtc);
    }
}
