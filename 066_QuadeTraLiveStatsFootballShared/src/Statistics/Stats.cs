/*
 * Holds a pair of integer counts, one per team, as a value that no member alters after
 * construction. Adding returns a new Stats built through TeamsValue, and equality compares both
 * counts rather than references. The comparison helpers report the leading or trailing team and
 * return TeamId.None on a tie. Because nothing changes an existing object, the shared Zero
 * instance can be handed out freely.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Shared.Statistics
{
    public sealed class Stats : IEquatable<Stats>
    {
        public static readonly Stats Zero = new Stats();
        
        private readonly TeamsValue<int> _teamsStats;

        public Stats()
            : this(0, 0)
        {
        }

        public Stats(int teamOneStats, int teamTwoStats)
            : this(new TeamsValue<int>(teamOneStats, teamTwoStats))
        {
        }

        private Stats(TeamsValue<int> teamsStats)
        {
            _teamsStats = teamsStats;
        }

        public int TeamOneStats => _teamsStats.TeamOneValue;

        public int TeamTwoStats => _teamsStats.TeamTwoValue;

        /// <summary>
        /// Throws for any id other than TeamOne or TeamTwo, as TeamsValue.GetTeamValue does.
        /// </summary>
        public int GetTeamStats(TeamId teamId) => _teamsStats.GetTeamValue(teamId);

        public int GetMax() => Math.Max(TeamOneStats, TeamTwoStats);

        public int GetMin() => Math.Min(TeamOneStats, TeamTwoStats);

        public bool AreStatsEqual() => TeamOneStats == TeamTwoStats;

        /// <summary>
        /// For example, 2 and 1 give TeamOne, 1 and 2 give TeamTwo, and 1 and 1 give TeamId.None.
        /// </summary>
        public TeamId GetTeamWithHigherStats()
        {
            if (TeamOneStats > TeamTwoStats)
            {
                return TeamId.TeamOne;
            }

            if (TeamOneStats < TeamTwoStats)
            {
                return TeamId.TeamTwo;
            }
            
            return TeamId.None;
        }

        public TeamId GetTeamWithLowerStats()
        {
            if (TeamOneStats < TeamTwoStats)
            {
                return TeamId.TeamOne;
            }

            if (TeamOneStats > TeamTwoStats)
            {
                return TeamId.TeamTwo;
            }
            
            return TeamId.None;
        }
        
        public Stats AddToTeamOne() => AddToTeam(TeamId.TeamOne);
        
        public Stats AddToTeamTwo() => AddToTeam(TeamId.TeamTwo);
        
        public Stats AddToTeam(TeamId teamId) => AddToTeam(teamId, 1);

        /// <summary>
        /// Only the given team's count shifts by delta, which may be negative. For an id matching
        /// neither team, both counts stay unchanged.
        /// </summary>
        public Stats AddToTeam(TeamId teamId, int delta) =>
            new Stats(_teamsStats.MapTeamValue(teamId, v => v + delta));

        public Stats Add(int teamOneDelta, int teamTwoDelta) => new Stats(TeamOneStats + teamOneDelta, TeamTwoStats + teamTwoDelta);

        public override bool Equals(object obj) => Equals(obj as Stats);

        /// <summary>
        /// Routes through the == operator, so both equality paths share its reference and null
        /// checks.
        /// </summary>
        public bool Equals(Stats other) => this == other;
        
        /// <summary>
        /// Equal stats always hash the same, since only the two counts feed the XOR. Swapped pairs
        /// share a hash, e.g. 2,3 and 3,2 both give 1.
        /// </summary>
        public override int GetHashCode() => TeamOneStats ^ TeamTwoStats;

        public static bool operator ==(Stats left, Stats right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // Reached only when exactly one side is null, because two nulls already matched by
            // reference above.
            if (left is null || right is null)
            {
                return false;
            }
    
            return left.TeamOneStats == right.TeamOneStats && left.TeamTwoStats == right.TeamTwoStats;
        }

        public static bool operator !=(Stats left, Stats right) => !(left == right);
    }

    public static class TeamValueExtensions
    {
        public static Stats ToStats(this TeamsValue<int> teamsValue) => new Stats(teamsValue.TeamOneValue, teamsValue.TeamTwoValue);
    }
}
