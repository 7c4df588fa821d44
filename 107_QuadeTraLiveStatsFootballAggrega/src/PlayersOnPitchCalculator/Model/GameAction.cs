/*
 * Holds only a game action id, so keyed ordered lists can look actions up.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model
{
    internal class GameAction : IIdentifiable<int>
    {
        public int Id { get; }

        public GameAction(int id)
        {
            Id = id;
        }
    }
}
