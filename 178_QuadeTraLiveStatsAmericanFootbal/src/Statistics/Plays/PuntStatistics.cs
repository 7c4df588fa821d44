/*
 * Holds one punt's distance, net distance and outcome flags for a team and a player or team,
 * linked to the game action given at construction.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class PuntStatistics : BasePlayStatisticsModel
    {
        public Guid GameActionId { get; set; }

        public int Distance { get; set; }

        public int NetDistance { get; set; }

        public bool Touchback { get; set; }

        public bool FairCatch { get; set; }

        public bool IsInsideTwenty { get; set; }

        public bool Blocked { get; set; }

        public bool OutOfBounds { get; set; }

        /// <summary>
        /// GameActionId is assigned after the base constructor runs. It keeps a public setter, so
        /// it can still be reassigned later.
        /// </summary>
        public PuntStatistics(TeamId teamId, PlayerOrTeam playerOrTeam, Guid gameActionId) : base(teamId, playerOrTeam)
        {
            GameActionId = gameActionId;
        }
    }
}
