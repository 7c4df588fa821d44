/*
 * Per-play rush record for one team and player or team, holding the run's action id, distance, and
 * the touchdown and started-rush flags.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class RushStatistics : BasePlayStatisticsModel
    {
        public Guid ActionId { get; set; }

        public int Distance { get; set; }

        public bool Touchdown { get; set; }

        public bool StartedRush { get; set; }

        public RushStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        { }

        internal void SetTeamRush()
        {
            // Swaps the credited PlayerOrTeam for one built from null and true, detaching the rush
            // from whatever was passed to the constructor.
            PlayerOrTeam = new PlayerOrTeam(null, true);
        }
    }
}
