/*
 * Scans one play's actions and yields a block record for each punt flagged Blocked or field goal
 * with a Blocked result, skipping every other action type. Results keep action order, and an empty
 * array means nothing was blocked.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    /// <summary>
    /// Credits the defender who blocked a punt or a field goal; a block with no player is credited
    /// to the defending team.
    /// </summary>
    internal class BlockStatisticsCalculator
    {
        internal BlockStatistics[] Calculate(Play play, GameAction[] playActions)
        {
            var blocks = new List<BlockStatistics>();
            foreach (var action in playActions)
            {
                // Non-kick actions map to a false flag, so their team and player values are never
                // read.
                var (blocked, teamId, blockedBy) = action switch
                {
                    PuntAction punt => (punt.Blocked, punt.TeamId, punt.BlockedByPlayerId),
                    FieldGoalAction fieldGoal => (fieldGoal.Result == FieldGoalResult.Blocked, fieldGoal.TeamId, fieldGoal.BlockedByPlayerId),
                    _ => (false, default(TeamId), (long?)null)
                };

                if (blocked)
                {
                    // Credit goes to the team opposite the kick's TeamId, and a null blocker sets
                    // the team flag.
                    blocks.Add(new BlockStatistics(teamId.GetOppositeTeam(), new PlayerOrTeam(blockedBy, blockedBy == null)));
                }
            }

            return blocks.ToArray();
        }
    }
}
