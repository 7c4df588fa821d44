using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    /// <summary>
    /// Provides a Read-only view of an existing <see cref="Game"/>.
    /// </summary>
    public interface IGameProvider
    {
        /// <summary>
        /// Returns the <see cref="Game"/> with the given fixtureId.
        /// </summary>
        /// <param name="fixtureId"> The unique identifier of the match. </param>
        Game GetGame(string fixtureId);
    }
}
