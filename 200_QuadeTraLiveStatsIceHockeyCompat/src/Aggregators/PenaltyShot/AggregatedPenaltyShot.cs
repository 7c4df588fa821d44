/*
 * Carries one penalty shot as returned to callers: the shooting team with its advantage and code,
 * the shooter and the opposing goalie by id, jersey and name, the period and clocks, the outcome
 * and its goal-type data. Identity and event fields are fixed by the constructor, while the order
 * number, goal type and the two goal counts stay settable.
 */
using System;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PenaltyShot
{
    public class AggregatedPenaltyShot
    {
        public Guid Id { get; }

        public TeamId TeamId { get; }

        public TeamAdvantage TeamAdvantage { get; }

        public string TeamCode { get; }

        public Guid? ShootingPlayerId { get; }

        public string ShootingPlayerJerseyNumber { get; }

        public string ShootingPlayerFirstName { get; }

        public string ShootingPlayerLastName { get; }

        /// <summary>
        /// Null when no goalie was found on ice for the opposing team at the time of the shot; the
        /// goalie's jersey number and names are then null too.
        /// </summary>
        public Guid? GoalieId { get; }

        public string GoalieJerseyNumber { get; }

        public string GoalieFirstName { get; }

        public string GoalieLastName { get; }

        public int PeriodSequenceNumber { get; }

        public TimeSpan GameClock { get; }

        public TimeSpan GameClockElapsed { get; }

        /// <summary>
        /// Nullable, so a shot can be held without an outcome.
        /// </summary>
        public PenaltyShotOutcome? Outcome { get; }

        public int ActionOrderNumber { get; set; }

        public GoalTypeInfo GoalTypeInfo { get; set; }

        public int ShootingPlayerGoals { get; set; }

        public int ShootingPlayerSeasonGoals { get; set; }

        /// <summary>
        /// Computed on each read, e.g. 2 goals in this game plus 14 earlier in the season gives 16
        /// total.
        /// </summary>
        public int ShootingPlayerTotalGoals => ShootingPlayerGoals + ShootingPlayerSeasonGoals;

        /// <summary>
        /// Parameters map one to one onto the properties in order; shooterGoals and
        /// shooterSeasonGoals fill ShootingPlayerGoals and ShootingPlayerSeasonGoals.
        /// </summary>
        public AggregatedPenaltyShot(Guid id, TeamId teamId, TeamAdvantage teamAdvantage, string teamCode, Guid? shootingPlayerId, string shootingPlayerJerseyNumber, string shootingPlayerFirstName, string shootingPlayerLastName, Guid? goalieId, string goalieJerseyNumber, string goalieFirstName, string goalieLastName, int periodSequenceNumber, TimeSpan gameClock, TimeSpan gameClockElapsed, PenaltyShotOutcome? outcome, int actionOrderNumber, GoalTypeInfo goalTypeInfo, int shooterGoals, int shooterSeasonGoals)
        {
            Id = id;
            TeamId = teamId;
            TeamAdvantage = teamAdvantage;
            TeamCode = teamCode;
            ShootingPlayerId = shootingPlayerId;
            ShootingPlayerJerseyNumber = shootingPlayerJerseyNumber;
            ShootingPlayerFirstName = shootingPlayerFirstName;
            ShootingPlayerLastName = shootingPlayerLastName;
            GoalieId = goalieId;
            GoalieJerseyNumber = goalieJerseyNumber;
            GoalieFirstName = goalieFirstName;
            GoalieLastName = goalieLastName;
            PeriodSequenceNumber = periodSequenceNumber;
            GameClock = gameClock;
            GameClockElapsed = gameClockElapsed;
            Outcome = outcome;
            ActionOrderNumber = actionOrderNumber;
            GoalTypeInfo = goalTypeInfo;
            ShootingPlayerGoals = shooterGoals;
            ShootingPlayerSeasonGoals = shooterSeasonGoals;
        }
    }
}
