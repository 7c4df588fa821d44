/*
 * Reports the shooting direction of both teams in a fixture, each as a LocationDto, the same type
 * used for bench locations.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public sealed class TeamShootingDirectionUpdatedEventDto : EventDto
{
    [DataMember(Name = "team1ShootingDirection")]
    public LocationDto Team1ShootingDirection { get; set; }
    [DataMember(Name = "team2ShootingDirection")]
    public LocationDto Team2ShootingDirection { get; set; }

    public TeamShootingDirectionUpdatedEventDto() { }

    /// <summary>
    /// Assigns both directions as given; the parameterless constructor leaves them at their
    /// defaults.
    /// </summary>
    public TeamShootingDirectionUpdatedEventDto(string fixtureId, LocationDto team1ShootingDirection, LocationDto team2ShootingDirection)
    {
        FixtureId = fixtureId;
        Team1ShootingDirection = team1ShootingDirection;
        Team2ShootingDirection = team2ShootingDirection;
    }
}
