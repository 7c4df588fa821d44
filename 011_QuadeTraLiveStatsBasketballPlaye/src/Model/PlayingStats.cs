using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model
{
    /// <summary>
    /// Output of one playing-time calculation: the action-id bounds passed in, plus the players of
    /// each team.
    /// </summary>
    public class PlayingStats
    {
        /// <returns>
        /// Last known action on the played where players were on court
        /// It can contains substitution and fouls for example
        /// </returns>
        public int? ActionIdFrom { get; set; }

        /// <returns>
        /// Next action on the played after the players have been substituted. 
        /// This can refer to various type of actions like fouls and substitution for instance
        /// </returns>
        public int? ActionIdTo { get; set; }
        
        public Dictionary<TeamIdDto, Player[]> PlayerStats { get; set; }
    }
}
