/*
 * Immutable pair of team scores with value equality over both numbers. Arithmetic works per team,
 * and helpers decide whether a gameset is over and which team leads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models
{

    public class Score : Equatable
    {
        /// <summary>
        /// Each read builds a new 0-0 instance.
        /// </summary>
        public static Score Zero => new(0, 0);

        public int TeamOneScore { get; }
        public int TeamTwoScore { get; }

        public Score(int teamOneScore, int teamTwoScore)
        {
            TeamOneScore = teamOneScore;
            TeamTwoScore = teamTwoScore;
        }

        /// <summary>
        /// Builds a one-sided score: (5, TeamTwo) gives 0-5. Any team id other than the two named
        /// ones gives 0-0.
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
        /// Subtraction does not clamp, so results can go below zero.
        /// </summary>
        public static Score operator -(Score left, Score right)
        {
            return new Score(left.TeamOneScore - right.TeamOneScore, left.TeamTwoScore - right.TeamTwoScore);
        }

        [ExcludeFromCodeCoverage]
        public int Sum() => TeamOneScore + TeamTwoScore;

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return TeamOneScore;
            yield return TeamTwoScore;
        }

        /// <summary>
        /// The last gameset, numbered NumberOfSets, uses the tiebreak target. A set ends when
        /// either side reaches the target and leads by two or more: for a target of 25, 25-23 and
        /// 26-24 end the set, but 25-24 does not.
        /// </summary>
        public bool IsFinishedByScore(int gamesetNumber)
        {
            var pointsToWin = gamesetNumber == GameRuleset.Ruleset.NumberOfSets
                                  ? GameRuleset.Ruleset.Point.PointsToWinTiebreak
                                  : GameRuleset.Ruleset.Point.PointsToWinNormalSet;

            return (TeamOneScore >= pointsToWin || TeamTwoScore >= pointsToWin)
                   && Math.Abs(TeamOneScore - TeamTwoScore) > 1;
        }

        public int GetTeamScore(TeamId teamId)
        {
            return teamId == TeamId.TeamOne ? TeamOneScore : TeamTwoScore;
        }

        /// <summary>
        /// A tie goes to TeamTwo, so 10-10 returns TeamTwo.
        /// </summary>
        public TeamId GetWinner()
        {
            return TeamOneScore <= TeamTwoScore ? TeamId.TeamTwo : TeamId.TeamOne;
        }

        [ExcludeFromCodeCoverage]
        public Score Copy()
        {
            return new Score(TeamOneScore, TeamTwoScore);
        }
    }
}
