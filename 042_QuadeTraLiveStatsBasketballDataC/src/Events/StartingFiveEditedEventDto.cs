/*
 * Defines two event classes with identical members, one for an edited starting five and one for an
 * updated starting five. Both implement IStartingFiveEvent and serialize under the same keys, so
 * their payloads have the same shape.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public class StartingFiveEditedEventDto : EventDto, IStartingFiveEvent
{
    /// <summary>
    /// Nullable, so a team's starting five may be absent. The constructor keeps the caller's array
    /// itself rather than a copy, so later changes to that array show through in the event.
    /// </summary>
    [DataMember(Name = "team1StartingFive")]
    public long[]? Team1StartingFive { get; set; }
    [DataMember(Name = "team2StartingFive")]
    public long[]? Team2StartingFive { get; set; }

    public StartingFiveEditedEventDto() { }

    public StartingFiveEditedEventDto(string fixtureId, long[]? team1StartingFive, long[]? team2StartingFive)
    {
        FixtureId = fixtureId;
        Team1StartingFive = team1StartingFive;
        Team2StartingFive = team2StartingFive;
    }
}

[DataContract]
public class StartingFiveUpdatedEventDto : EventDto, IStartingFiveEvent
{
    [DataMember(Name = "team1StartingFive")]
    public long[]? Team1StartingFive { get; set; }
    [DataMember(Name = "team2StartingFive")]
    public long[]? Team2StartingFive { get; set; }

    public StartingFiveUpdatedEventDto() { }

    public StartingFiveUpdatedEventDto(string fixtureId, long[]? team1StartingFive, long[]? team2StartingFive)
    {
        FixtureId = fixtureId;
        Team1StartingFive = team1StartingFive;
        Team2StartingFive = team2StartingFive;
    }
}
