/*
 * Holds one goalie substitution as a read-only record: the team, the incoming goalie's jersey,
 * name and optional id, and the period and clock where the change happened. Values are fixed in
 * the constructor and never change afterwards. Equality is by value, through the components
 * yielded to the Equatable base, not by reference.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GoalieSubs
{
    using System;
    using System.Collections.Generic;

    using QuadeTra.LiveStats.Core;
    using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
    using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
    using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;

    public class AggregatedGoalieSubstitution : Equatable, IIdentifiable<Guid>
    {
        /// <summary>
        /// Filled from the action id given to the constructor, so it matches the id of the
        /// substitution action it came from.
        /// </summary>
        public Guid Id { get; }

        public TeamId TeamId { get; }

        public TeamAdvantage TeamAdvantage { get; }

        public string TeamCode { get; }

        public string GoalieJerseyNumber { get; }

        public string GoalieFirstName { get; }

        public string GoalieLastName { get; }

        public Guid? GoalieId { get; }

        public Guid PeriodId { get; }

        public int PeriodSequenceNumber { get; }

        public TimeSpan GameClock { get; }

        public TimeSpan GameClockElapsed { get; }

        public AggregatedGoalieSubstitution(
            Guid actionId,
            TeamId teamId,
            TeamAdvantage teamAdvantage,
            string teamCode,
            string goalieJerseyNumber,
            string goalieFirstName,
            string goalieLastName,
            Guid? goalieId,
            Guid periodId,
            int periodSequenceNumber,
            TimeSpan gameClock,
            TimeSpan gameClockElapsed)
        {
            this.Id = actionId;
            this.TeamId = teamId;
            this.TeamAdvantage = teamAdvantage;
            this.TeamCode = teamCode;
            this.GoalieJerseyNumber = goalieJerseyNumber;
            this.GoalieFirstName = goalieFirstName;
            this.GoalieLastName = goalieLastName;
            this.GoalieId = goalieId;
            this.PeriodId = periodId;
            this.PeriodSequenceNumber = periodSequenceNumber;
            this.GameClock = gameClock;
            // Only the elapsed clock goes through ToReportTime; GameClock is stored exactly as
            // given.
            this.GameClockElapsed = gameClockElapsed.ToReportTime(false);
        }

        /// <summary>
        /// Id and GameClockElapsed are not yielded, so two records that differ only in those values
        /// compare equal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return this.TeamId;
            yield return this.TeamAdvantage;
            yield return this.TeamCode;
            yield return this.GoalieJerseyNumber;
            yield return this.GoalieFirstName;
            yield return this.GoalieLastName;
            yield return this.GoalieId;
            yield return this.PeriodId;
            yield return this.PeriodSequenceNumber;
            yield return this.GameClock;
        }
    }
}
