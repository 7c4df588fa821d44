/*
 * Holds each team's goalkeeper ids as arrays, copied from the given sequences with ToArray at
 * construction. It exposes them under goalkeeper-specific names over the TeamsValue base.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model
{
    public class TeamsGoalKeepers : TeamsValue<int[]>
    {
        public TeamsGoalKeepers(IEnumerable<int> teamOneGoalKeeperIds, IEnumerable<int> teamTwoGoalKeeperIds)
            : base(teamOneGoalKeeperIds.ToArray(), teamTwoGoalKeeperIds.ToArray())
        {
        }
        
        public int[] TeamOneGoalKeeperIds => base.TeamOneValue;
        public int[] TeamTwoGoalKeeperIds => base.TeamTwoValue;
    }
}
