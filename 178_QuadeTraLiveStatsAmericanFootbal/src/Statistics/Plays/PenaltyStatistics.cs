/*
 * Records a penalty by its id and yardage; the player or team defaults to null, so a penalty can
 * be recorded with only a team id.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class PenaltyStatistics : BasePlayStatisticsModel
    {
        public Guid PenaltyId { get; set; }
        public int Yards { get; set; }

        public PenaltyStatistics(TeamId teamId, PlayerOrTeam playerOrTeam = null) : base(teamId, playerOrTeam)
        {
        }
    }
}
