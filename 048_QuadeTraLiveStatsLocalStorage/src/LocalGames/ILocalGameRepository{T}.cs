using System;

namespace QuadeTra.LiveStats.LocalStorage.LocalGames
{
    /// <summary>
    /// A repository to save local games to the drive. This can be used to load local games at boot time to instantly resume states of a local game and allow interrupted games to continue.
    /// </summary>
    /// <typeparam name="T">The type of game</typeparam>
    public interface ILocalGameRepository<T> where T : LocalGameBase
    {
        /// <summary>
        /// A event raised when a game is <see cref="Store"/>.
        /// </summary>
        event EventHandler<LocalGameArgs<T>> GameUpdated;

        /// <summary>
        /// Fetch all games stored in the repository.
        /// </summary>
        /// <returns>all games stored in the repository</returns>
        T[] GetAll();

        /// <summary>
        /// Fetch a game previously stored.
        /// </summary>
        /// <param name="fixtureId">the fixture id of the game</param>
        /// <returns>the game</returns>
        T Get(string fixtureId);

        /// <summary>
        /// Store the game into the repo.
        /// </summary>
        /// <param name="localGame">the game</param>
        void Store(T localGame);

        /// <summary>
        /// Delete the game from repo.
        /// </summary>
        /// <param name="fixtureId">the fixture id of the game</param>
        void Delete(string fixtureId);
    }
}
