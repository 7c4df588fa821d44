/*
 * Defines the "status" message, which carries the live match state. It holds the overall status,
 * current period, period status, game and shot clocks, clock-running flag, possession values and
 * per-team scores. StatusMessagePeriod identifies the period by number and type.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    [MessageType("status")]
    public class StatusMessage : MessageBase
    {
        [DataMember(Name = "status")]
        public MatchStatus Status { get; set; }

        [DataMember(Name = "period")]
        public StatusMessagePeriod Period { get; set; }

        /// <summary>
        /// Status of the current period
        /// </summary>
        [DataMember(Name = "periodStatus")]
        public PeriodStatus PeriodStatus { get; set; }

        /// <summary>
        /// Game-clock, time remaining in current period
        /// </summary>
        [DataMember(Name = "clock")]
        public string Clock { get; set; }

        /// <summary>
        /// Shot-clock
        /// </summary>
        [DataMember(Name = "shotClock")]
        public string ShotClock { get; set; }

        /// <summary>
        /// Identifies if the clock is currently running
        /// </summary>
        [DataMember(Name = "clockRunning")]
        public int ClockRunning { get; set; }

        /// <summary>
        /// Possession and PossessionArrow are plain ints on the wire; this code gives no mapping
        /// for their values.
        /// </summary>
        [DataMember(Name = "possession")]
        public int Possession { get; set; }

        [DataMember(Name = "possessionArrow")]
        public int PossessionArrow { get; set; }

        /// <summary>
        /// Holds one TeamScore per entry, each identifying its team by TeamNumber.
        /// </summary>
        [DataMember(Name = "scores")]
        public TeamScore[] Scores { get; set; }
    }

    /// <summary>
    /// Implements IIdentifiableByPeriod, so the current period can be handled like other
    /// period-keyed records such as PlayByPlayAction and PeriodBoxScore.
    /// </summary>
    [DataContract]
    public class StatusMessagePeriod
        : IIdentifiableByPeriod
    {
        /// <summary>
        /// The wire name is current, but the property is named PeriodNumber to satisfy
        /// IIdentifiableByPeriod.
        /// </summary>
        [DataMember(Name = "current")]
        public int PeriodNumber { get; set; }

        [DataMember(Name = "periodType")]
        public PeriodType PeriodType { get; set; }
    }
}
