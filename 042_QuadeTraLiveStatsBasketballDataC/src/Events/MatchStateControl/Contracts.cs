/*
 * Defines events that change a match's overall state: pregame and match start, interruption,
 * rescheduling and a protested result. The rescheduled, protested and pregame events carry only
 * the fixture id, while the interruption carries a clock time, delay and reason.
 */
using System;

using QuadeTra.LiveStats.DataContracts.Events;

using Guard = QuadeTra.LiveStats.Core.Guard;

using System.Runtime.Serialization;

using System;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;

[DataContract]
public sealed class MatchInterruptedEventDto : MatchActionEventDto
{
    /// <summary>
    /// Required yet nullable, so initializers must set it explicitly, but null is an allowed value;
    /// Delay below is a non-nullable TimeSpan.
    /// </summary>
    [DataMember(Name = "periodClockTime")]
    public required TimeSpan? PeriodClockTime { get; set; }

    [DataMember(Name = "delay")]
    public required TimeSpan Delay { get; set; }

    [DataMember(Name = "interruptionReason")]
    public required MatchInterruptionReasonDto InterruptionReason { get; set; }
}

[DataContract]
public sealed class MatchRescheduledEventDto : EventDto
{
    public MatchRescheduledEventDto()
    {
    }

    public MatchRescheduledEventDto(string fixtureId) => FixtureId = fixtureId;
}

[DataContract]
public sealed class MatchResultProtestedEventDto : EventDto
{
    public MatchResultProtestedEventDto()
    {
    }

    public MatchResultProtestedEventDto(string fixtureId) => FixtureId = fixtureId;
}

/// <summary>
/// Adds no members of its own to MatchActionEventDto.
/// </summary>
[DataContract]
public sealed class MatchStartedEventDto : MatchActionEventDto
{
    public MatchStartedEventDto()
    {
    }
}

[DataContract]
public sealed class PregameStartedEventDto : EventDto
{
    public PregameStartedEventDto()
    {
    }

    public PregameStartedEventDto(string fixtureId) => FixtureId = fixtureId;
}
