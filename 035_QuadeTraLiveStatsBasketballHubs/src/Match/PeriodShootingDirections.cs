/*
 * Immutable, serializable pairing of one period with the end each team shoots at;
 * ShootingDirectionsMap keeps one per period and replaces it whole on change.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

[DataContract]
public class PeriodShootingDirections
{
    [DataMember(Name = "period")]
    public Period Period { get; }

    [DataMember(Name = "team1ShootingDirection")]
    public LocationDto Team1ShootingDirection { get; }

    [DataMember(Name = "team2ShootingDirection")]
    public LocationDto Team2ShootingDirection { get; }

    /// <summary>
    /// Arguments are stored as given, with no null or consistency check.
    /// </summary>
    public PeriodShootingDirections(Period period, LocationDto team1ShootingDirection, LocationDto team2ShootingDirection)
    {
        Period = period;
        Team1ShootingDirection = team1ShootingDirection;
        Team2ShootingDirection = team2ShootingDirection;
    }
}
