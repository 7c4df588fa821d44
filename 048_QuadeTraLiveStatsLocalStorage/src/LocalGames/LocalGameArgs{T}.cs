using System;

namespace QuadeTra.LiveStats.LocalStorage.LocalGames
{
    /// <summary>
    /// Argument for <see cref="ILocalGameRepository{T}.GameUpdated"/>
    /// </summary>
    /// <typeparam name="T">type of the local game</typeparam>
    public class LocalGameArgs<T> : EventArgs where T : LocalGameBase
    {
        /// <summary>
        /// The fixture id of the local game
        /// </summary>
        public string FixtureId { get; set; }

        /// <summary>
        /// The local game that just saved
        /// </summary>
        public T LocalGame { get; set; }

        /// <summary>
        /// Constructor for <see cref="LocalGameArgs{T}"/>
        /// </summary>
        /// <param name="fixtureId">id of the local game</param>
        /// <param name="localGame">the local game</param>
        public LocalGameArgs(string fixtureId, T localGame)
        {
            // The properties here have public setters, so any handler of the event can replace the
            // id or game before later handlers run.
            FixtureId = fixtureId;
            LocalGame = localGame;
        }
    }
}
