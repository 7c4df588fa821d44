/*
 * Carries a range of action ids together with the players of each team, keyed by team.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator.Model
{
    public class PlayingStats
    {
        public int? ActionIdFrom { get; set; }

        public int? ActionIdTo { get; set; }

        public Dictionary<TeamIdDto, Player[]> PlayerStats { get; set; }
    }
}
