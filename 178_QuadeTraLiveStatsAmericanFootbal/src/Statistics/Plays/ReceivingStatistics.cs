/*
 * Holds one receiving entry for a team and a player or team: target and reception flags, distance,
 * yards after catch, touchdown, and the action it belongs to.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class ReceivingStatistics : BasePlayStatisticsModel
    {
        public bool Target { get; set; }

        public bool Reception { get; set; }

        public int Distance { get; set; }

        public int YardsAfterCatch { get; set; }

        public bool Touchdown { get; set; }

        public Guid ActionId { get; set; }

        public ReceivingStatistics(Guid actionId, TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        {
            ActionId = actionId;
        }

        /// <summary>
        /// This overload takes no action and chains to the main constructor with Guid.Empty, so
        /// ActionId holds Guid.Empty until it is set.
        /// </summary>
        public ReceivingStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : this(Guid.Empty, teamId, playerOrTeam)
        {
        }
    }
}
