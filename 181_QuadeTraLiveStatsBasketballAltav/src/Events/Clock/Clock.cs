/*
 * Contracts for clock events: started and stopped events each carry one ClockStateDto snapshot,
 * and an adjustment event carries the snapshot after the change together with the Adjustment as a
 * TimeSpan. The snapshot pairs TimeStampUtc with RemainingTime and IsRunning.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock
{
    [DataContract]
    public class ClockAdjustedEventDto : EventDto
    {
        [DataMember(Name = "clockStateAfterAdjustment")]
        public ClockStateDto ClockStateAfterAdjustment { get; set; }

        [DataMember(Name = "adjustment")]
        public TimeSpan Adjustment { get; set; }
    }

    [DataContract]
    public class ClockStartedEventDto : EventDto
    {
        [DataMember(Name = "clockState")]
        public ClockStateDto ClockState { get; set; }
    }

    [DataContract]
    public class ClockStoppedEventDto : EventDto
    {
        [DataMember(Name = "clockState")]
        public ClockStateDto ClockState { get; set; }
    }

    [DataContract]
    public class ClockStateDto
    {
        /// <summary>
        /// Nothing here sets or checks DateTime.Kind; the value keeps whatever kind it was given.
        /// </summary>
        [DataMember(Name = "timeStampUtc")]
        public DateTime TimeStampUtc { get; set; }

        [DataMember(Name = "remainingTime")]
        public TimeSpan RemainingTime { get; set; }

        [DataMember(Name = "isRunning")]
        public bool IsRunning { get; set; }
    }
}
