/*
 * Keeps running penalty-yard totals for two teams; AddYards adds to one side and returns the same
 * instance, so calls can be chained.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd.Penalties
{
    public class TeamPenaltyYards
    {
        public int TeamOne { get; set; }

        public int TeamTwo { get; set; }

        public TeamPenaltyYards AddYards(int yards, TeamId teamId)
        {
            if (teamId == TeamId.TeamOne)
            {
                TeamOne += yards;
            }
            else
            {
                TeamTwo += yards;
            }

            return this;
        }
    }
}
