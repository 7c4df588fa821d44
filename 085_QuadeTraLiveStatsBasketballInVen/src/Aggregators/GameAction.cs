/*
 * Holds the integer id of one game action, the entry type GameActionLog stores.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators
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
