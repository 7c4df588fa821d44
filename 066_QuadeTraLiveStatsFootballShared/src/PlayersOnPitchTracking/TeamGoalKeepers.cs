/*
 * Keeps one ordered list of goalkeeper ids per team, each exposed as an IEnumerable over the live
 * list.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking
{
    /// <summary>
    /// Every goalkeeper who has played, per team, each once and in the order they appeared.
    /// </summary>
    public class TeamGoalKeepers
    {
        private readonly List<int> _teamOneGoalKeepers = new List<int>();
        private readonly List<int> _teamTwoGoalKeepers = new List<int>();

        public IEnumerable<int> TeamOneGoalKeepers => _teamOneGoalKeepers;

        public IEnumerable<int> TeamTwoGoalKeepers => _teamTwoGoalKeepers;

        public void AddTeamOneGoalKeeperIfNew(int goalKeeper) => AddIfNew(_teamOneGoalKeepers, goalKeeper);

        public void AddTeamTwoGoalKeeperIfNew(int goalKeeper) => AddIfNew(_teamTwoGoalKeepers, goalKeeper);

        private static void AddIfNew(List<int> goalKeepers, int goalKeeper)
        {
            // Contains scans the list linearly. Adding 7 twice leaves [7], and adding 7, 1, 7
            // leaves [7, 1], so the order of first appearance is kept.
            if (!goalKeepers.Contains(goalKeeper))
            {
                goalKeepers.Add(goalKeeper);
            }
        }
    }
}
