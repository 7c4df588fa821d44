using System;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer.RemoteStorage
{
    /// <summary>
    /// Remote store of game files, read by lock id and written with an optional one.
    /// </summary>
    public interface IRemoteGamesStorage
    {
        /// <returns>A GameFile with the requested fixture if exists, null otherwise.</returns>
        Task<GameFile> GetGame(string fixtureId, Guid lockedById);
        
        /// <param name="lockedById">When null, then assumes the file is coming from a GDC and should be updated</param>
        Task PublishGame(GameFile gameFile, Guid? lockedById);
    }
}
