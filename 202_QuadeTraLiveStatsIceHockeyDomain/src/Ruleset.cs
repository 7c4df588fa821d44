/*
 * Data contracts for a game's rules and for the length of each penalty type; every member
 * serializes under the camel-case name in its DataMember attribute.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// The game's rules, as RulesetUpdatedEvent carries them; the aggregators read period counts
    /// and lengths and the penalty durations from it.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class Ruleset
    {
        [DataMember(Name = "numberOfRegularPeriods")]
        public int NumberOfRegularPeriods { get; set; }

        /// <summary>
        /// Lengths are whole minutes held as integers, so a period of 12.5 minutes cannot be set;
        /// OvertimeLengthMinutes follows the same rule.
        /// </summary>
        [DataMember(Name = "periodLengthMinutes")]
        public int PeriodLengthMinutes { get; set; }

        [DataMember(Name = "numberOfOvertimePeriods")]
        public int NumberOfOvertimePeriods { get; set; }

        [DataMember(Name = "overtimeLengthMinutes")]
        public int OvertimeLengthMinutes { get; set; }

        [DataMember(Name = "unlimitedOvertimesEnabled")]
        public bool UnlimitedOvertimesEnabled { get; set; }

        [DataMember(Name = "isOvertimeSuddenDeathGoalEnabled")]
        public bool IsOvertimeSuddenDeathGoalEnabled { get; set; }

        [DataMember(Name = "isGoalieCountedAsPlayerOnIce")]
        public bool IsGoalieCountedAsPlayerOnIce { get; set; }

        [DataMember(Name = "goalEndsPowerPlay")]
        public bool GoalEndsPowerPlay { get; set; }

        /// <summary>
        /// Starts as an empty array when a Ruleset is built in code, so a new ruleset has no
        /// durations rather than a null array.
        /// </summary>
        [DataMember(Name = "penaltyDurations")]
        public PenaltyDuration[] PenaltyDurations { get; set; } = new PenaltyDuration[0];
    }

    /// <summary>
    /// How many minutes a penalty of PenaltyType lasts.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class PenaltyDuration
    {
        [DataMember(Name = "penaltyType")]
        public PenaltyType PenaltyType { get; set; }

        /// <summary>
        /// Whole minutes held as an int, so a length such as 2.5 minutes cannot be given.
        /// </summary>
        [DataMember(Name = "duration")]
        public int Duration { get; set; }
    }
}
