using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    /// <summary>
    /// Builds rushing records; each record carries the id of the action it came from.
    /// </summary>
    internal class RushStatisticsCalculator
    {
        /// <summary>
        /// A null player falls back to a PlayerOrTeam built with no player id and the flag set, so
        /// a rush is always recorded against something rather than left empty.
        /// </summary>
        private RushStatistics CreateRushStatistic(
            TeamId teamId,
            PlayerOrTeam playerOrTeam,
            Guid actionId) =>
            new RushStatistics(teamId, playerOrTeam ?? new PlayerOrTeam(null, true)) { ActionId = actionId };
    }
}
