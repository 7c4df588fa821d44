namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model
{
    /// <summary>
    /// A player with an associated substitution.
    /// </summary>
    public class PlayerOnCourtWithSub
    {
        /// <summary>
        /// The player ID.
        /// </summary>
        public int PlayerId { get; set; }

        /// <summary>
        /// The substitution ID.
        /// </summary>
        public int? SubId { get; set; }

        /// <summary>
        /// Both setters are public, so a nullable SubId records whether a substitution brought this
        /// player on; null means no substitution link.
        /// </summary>
        public PlayerOnCourtWithSub(int playerId, int? subId)
        {
            PlayerId = playerId;
            SubId = subId;
        }

        /// <summary>
        /// SubId stays null here.
        /// </summary>
        public PlayerOnCourtWithSub(int playerId)
        {
            PlayerId = playerId;
        }
    }
}
