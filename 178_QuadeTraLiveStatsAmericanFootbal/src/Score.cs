/*
 * Value type for a two-team score that supports component-wise addition and subtraction, with
 * equality decided by both team totals through the Equatable base.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.Core;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators
{
    public class Score : Equatable
    {
        /// <summary>
        /// Builds a new instance on every access, so callers never share one mutable zero.
        /// </summary>
        public static Score Zero => new Score(0, 0);
        public int TeamOneScore { get; }
        public int TeamTwoScore { get; }

        /// <summary>
        /// Leaves both totals at their default of 0.
        /// </summary>
        public Score()
        {
        }

        public Score(int teamOneScore, int teamTwoScore)
        {
            TeamOneScore = teamOneScore;
            TeamTwoScore = teamTwoScore;
        }

        /// <summary>
        /// Puts the points on one side only, so (7, TeamTwo) gives 0–7; a team id that is neither
        /// TeamOne nor TeamTwo gives 0–0.
        /// </summary>
        public Score(int score, TeamId teamId)
        {
            TeamOneScore = teamId == TeamId.TeamOne ? score : 0;
            TeamTwoScore = teamId == TeamId.TeamTwo ? score : 0;
        }

        public static Score operator +(Score left, Score right)
        {
            return new Score(left.TeamOneScore + right.TeamOneScore, left.TeamTwoScore + right.TeamTwoScore);
        }

        /// <summary>
        /// Works per team with no lower bound, so 3–0 minus 7–0 gives −4–0.
        /// </summary>
        public static Score operator -(Score left, Score right)
        {
            return new Score(left.TeamOneScore - right.TeamOneScore, left.TeamTwoScore - right.TeamTwoScore);
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return TeamOneScore;
            yield return TeamTwoScore;
        }
    }
}
