/*
 * Match lifecycle events. Finished, rescheduled, result-protested, started and pregame-started
 * events add no members, so the event type itself is the whole message. MatchInterruptedEventDto
 * adds the period clock time, a delay and a reason, which is Unspecified when not set.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
{
    [DataContract]
    public class MatchFinishedEventDto : EventDto
    {
    }

    [DataContract]
    public class MatchInterruptedEventDto : EventDto
    {
        [DataMember(Name = "periodClockTime")]
        public TimeSpan PeriodClockTime { get; set; }

        [DataMember(Name = "delay")]
        public TimeSpan Delay { get; set; }

        [DataMember(Name = "interruptionReason")]
        public MatchInterruptionReasonDto InterruptionReason { get; set; }
    }

    [DataContract]
    public class MatchRescheduledEventDto : EventDto
    {
    }

    [DataContract]
    public class MatchResultProtestedEventDto : EventDto
    {
    }

    [DataContract]
    public class MatchStartedEventDto : EventDto
    {
    }

    [DataContract]
    public class PregameStartedEventDto : EventDto
    {
    }
}
