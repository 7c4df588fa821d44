/*
 * Marks a change of the possession arrow in a fixture, recording the team it points to, the
 * wall-clock time and an optional game clock.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public sealed class PossessionArrowChangedEventDto : EventDto
{
    [DataMember(Name = "timeActualUtc")]
    public DateTime TimeActualUtc { get; set; }
    [DataMember(Name = "gameTime")]
    public TimeSpan? GameTime { get; set; }
    [DataMember(Name = "possessionArrow")]
    public TeamIdDto PossessionArrow { get; set; }

    public PossessionArrowChangedEventDto() { }

    public PossessionArrowChangedEventDto(string fixtureId, DateTime timeActualUtc, TimeSpan? gameTime, TeamIdDto possessionArrow)
    {
        FixtureId = fixtureId;
        // Stored exactly as given: the constructor neither converts the value to UTC nor checks
        // its Kind.
        TimeActualUtc = timeActualUtc;
        GameTime = gameTime;
        PossessionArrow = possessionArrow;
    }
}
