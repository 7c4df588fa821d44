using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards
{
    /// <summary>
    /// Data transfer object (DTO) for scoreboard state
    /// </summary>
    public class Scoreboard : Equatable
    {
        /// <summary>
        /// Current team one score
        /// </summary>
        public int TeamOneScore { get; }

        /// <summary>
        /// Current team two score
        /// </summary>
        public int TeamTwoScore { get; }

        /// <summary>
        /// Current team one shots on goal count
        /// </summary>
        public int TeamOneShotsOnGoal { get; }

        /// <summary>
        /// Current team two shots on goal count
        /// </summary>
        public int TeamTwoShotsOnGoal { get; }

        /// <summary>
        /// Indicates value reliability
        /// </summary>
        public ScoreReliabilityStatus ScoreReliabilityStatus { get; }

        /// <summary>
        /// Current period
        /// </summary>
        public Period Period { get; }

        /// <summary>
        /// Current game clock
        /// </summary>
        public Clock Clock { get; }

        /// <summary>
        /// Not part of equality, so a scoreboard differing only in interruption status compares
        /// equal to the previous one.
        /// </summary>
        public GameInterruptionStatus GameInterruptionStatus { get; }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="teamOneScore">
        /// <see cref="TeamOneScore"/>
        /// </param>
        /// <param name="teamTwoScore">
        /// <see cref="TeamTwoScore"/>
        /// </param>
        /// <param name="teamOneShotsOnGoal">
        /// <see cref="TeamOneShotsOnGoal"/>
        /// </param>
        /// <param name="teamTwoShotsOnGoal">
        /// <see cref="TeamTwoShotsOnGoal"/>
        /// </param>
        /// <param name="scoreReliabilityStatus">
        /// <see cref="ScoreReliabilityStatus"/>
        /// </param>
        /// <param name="period">
        /// <see cref="Period"/>
        /// </param>
        /// <param name="clock">
        /// <see cref="Clock"/>
        /// </param>
        public Scoreboard(int teamOneScore, int teamTwoScore, int teamOneShotsOnGoal, int teamTwoShotsOnGoal, ScoreReliabilityStatus scoreReliabilityStatus, Period period, Clock clock, GameInterruptionStatus gameInterruptionStatus)
        {
            // Values are stored as given, without checks on negatives or null period and clock.
            TeamOneScore = teamOneScore;
            TeamTwoScore = teamTwoScore;
            TeamOneShotsOnGoal = teamOneShotsOnGoal;
            TeamTwoShotsOnGoal = teamTwoShotsOnGoal;
            ScoreReliabilityStatus = scoreReliabilityStatus;
            Period = period;
            Clock = clock;
            GameInterruptionStatus = gameInterruptionStatus;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return TeamOneScore;
            yield return TeamTwoScore;
            yield return TeamOneShotsOnGoal;
            yield return TeamTwoShotsOnGoal;
            yield return ScoreReliabilityStatus;
            yield return Period;
            yield return Clock;
        }
    }
}
