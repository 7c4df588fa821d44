/*
 * Reports where each team's bench is located in a fixture, as two LocationDto values.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public class TeamBenchLocationUpdatedEventDto : EventDto
{
    [DataMember(Name = "team1BenchLocation")]
    public LocationDto Team1BenchLocation { get; set; }
    [DataMember(Name = "team2BenchLocation")]
    public LocationDto Team2BenchLocation { get; set; }

    public TeamBenchLocationUpdatedEventDto() { }

    /// <summary>
    /// Here fixtureId is declared nullable, unlike the sibling event constructors, and it is copied
    /// straight into FixtureId.
    /// </summary>
    public TeamBenchLocationUpdatedEventDto(string? fixtureId, LocationDto team1BenchLocation, LocationDto team2BenchLocation)
    {
        FixtureId = fixtureId;
        Team1BenchLocation = team1BenchLocation;
        Team2BenchLocation = team2BenchLocation;
    }
}
