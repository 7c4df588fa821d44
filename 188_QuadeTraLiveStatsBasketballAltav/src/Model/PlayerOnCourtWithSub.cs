/*
 * Pairs a player id with the substitution id that put the player on court; the one-argument
 * constructor leaves SubId null.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator.Model
{
    public class PlayerOnCourtWithSub
    {
        public int PlayerId { get; set; }

        public int? SubId { get; set; }

        public PlayerOnCourtWithSub(int playerId, int? subId)
        {
            PlayerId = playerId;
            SubId = subId;
        }

        public PlayerOnCourtWithSub(int playerId)
        {
            PlayerId = playerId;
        }
    }
}
