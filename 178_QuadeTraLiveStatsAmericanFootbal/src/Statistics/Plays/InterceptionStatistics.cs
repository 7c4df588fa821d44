/*
 * Records an interception with its return distance, touchdown flag and intercepted flag; the
 * second constructor also links the record to a game action id.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class InterceptionStatistics : BasePlayStatisticsModel
    {
        public InterceptionStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        {
        }

        /// <summary>
        /// Runs the two-argument constructor first, then sets GameActionId; built the other way,
        /// GameActionId keeps its default until assigned.
        /// </summary>
        public InterceptionStatistics(
            TeamId teamId,
            PlayerOrTeam playerOrTeam,
            Guid gameActionId) : this(teamId, playerOrTeam)
        {
            GameActionId = gameActionId;
        }

        public int Distance { get; set; }
        public bool Touchdown { get; set; }
        public bool Intercepted { get; set; }
        public Guid GameActionId { get; set; }
    }
}
