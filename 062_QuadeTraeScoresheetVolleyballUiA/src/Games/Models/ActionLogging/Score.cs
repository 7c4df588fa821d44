/*
 * Immutable two-team score with value equality: both totals are set once in the constructor, and
 * the equality components make two instances with the same totals equal.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging
{
    [DataContract]
    [DebuggerDisplay("{TeamOneScore}:{TeamTwoScore}")]
    public class Score : Equatable
    {
        [DataMember(Name = "teamOneScore")]
        public int TeamOneScore { get; }

        [DataMember(Name = "teamTwoScore")]
        public int TeamTwoScore { get; }

        [IgnoreDataMember]
        public static Score Zero => new(0, 0);

        public Score(int teamOneScore, int teamTwoScore)
        {
            TeamOneScore = teamOneScore;
            TeamTwoScore = teamTwoScore;
        }

        public static Score operator +(Score left, Score right)
        {
            // Adds the totals team by team; for example, 2:1 plus 1:0 gives 3:1, and neither
            // operand changes.
            return new(left.TeamOneScore + right.TeamOneScore, left.TeamTwoScore + right.TeamTwoScore);
        }

        public override string ToString()
        {
            return $"{TeamOneScore}:{TeamTwoScore}";
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return TeamOneScore;
            yield return TeamTwoScore;
        }
    }
}
