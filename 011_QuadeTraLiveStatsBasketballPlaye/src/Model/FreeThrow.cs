/*
 * A timed game action that also holds an optional foul ID, null when no foul is linked.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model
{
    internal class FreeThrow : GameAction
    {
        public int? FoulId { get; set; }

        public FreeThrow(int id, GameTime time, int? foulId) : base(id, time)
        {
            FoulId = foulId;
        }
    }
}
