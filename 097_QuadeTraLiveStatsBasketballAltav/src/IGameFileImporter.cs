/*
 * Contract for loading games into local storage from a file name, from a GameFile, or from a
 * GameFile under a lock key.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer
{
    public interface IGameFileImporter
    {
        void ImportFromFile(string fileName, out string fixtureId);
        void Import(GameFile gameFile);
        void ImportRemoteGame(GameFile gameFile, Guid lockKey);
    }
}
