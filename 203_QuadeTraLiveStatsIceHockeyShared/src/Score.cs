/*
 * Holds a pair of per-team counts as an immutable value, and the same type carries both goal and
 * shots-on-goal figures. Addition and subtraction return new instances, so summing or differencing
 * deltas never alters either operand.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators
{
    public class Score : Equatable
    {
        /// <summary>
        /// Each read builds a new (0, 0) instance, so no shared object can be changed.
        /// </summary>
        public static Score Zero => new(0, 0);

        public Score(int teamOneScore, int teamTwoScore)
        {
            TeamOneScore = teamOneScore;
            TeamTwoScore = teamTwoScore;
        }

        /// <summary>
        /// Only the matching team gets the count. For example, (2, TeamId.TeamTwo) gives (0, 2),
        /// and any other TeamId value leaves both counts at 0.
        /// </summary>
        public Score(int score, TeamId teamId)
        {
            TeamOneScore = teamId == TeamId.TeamOne ? score : 0;
            TeamTwoScore = teamId == TeamId.TeamTwo ? score : 0;
        }

        public int TeamOneScore { get; }

        public int TeamTwoScore { get; }
        
        public static Score operator +(Score left, Score right)
            => new(left.TeamOneScore + right.TeamOneScore, left.TeamTwoScore + right.TeamTwoScore);

        /// <summary>
        /// Nothing clamps the result, so a difference can go negative.
        /// </summary>
        public static Score operator -(Score left, Score right)
            => new(left.TeamOneScore - right.TeamOneScore, left.TeamTwoScore - right.TeamTwoScore);

        public bool IsTie() => TeamOneScore == TeamTwoScore;

        /// <summary>
        /// Absolute gap, so (1, 4) and (4, 1) both give 3.
        /// </summary>
        public int ScoreDifference() => Math.Abs(TeamOneScore - TeamTwoScore);

        /// <summary>
        /// Both counts take part in equality.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return TeamOneScore;
            yield return TeamTwoScore;
        }
    }
}
