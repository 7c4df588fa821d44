/*
 * Value type pairing the id of an anchor game action with a RelativeOrder that places another
 * action against it.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public struct GameActionRelativePosition
    {
        public int GameActionId { get; }

        public RelativeOrder Order { get; }

        public GameActionRelativePosition(int gameActionId, RelativeOrder order)
        {
            GameActionId = gameActionId;
            Order = order;
        }
    }
}
