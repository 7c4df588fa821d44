/*
 * Value pairing an anchor game action id with a relative order, used to place an inserted action.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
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
