/*
 * Carries the number of timeouts each team has available in a fixture.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;

[DataContract]
public sealed class AvailableTimeoutsCountChangedEventDto : EventDto
{
    [DataMember(Name = "team1TimeoutsCount")]
    public int Team1TimeoutsCount { get; set; }
    [DataMember(Name = "team2TimeoutsCount")]
    public int Team2TimeoutsCount { get; set; }

    public AvailableTimeoutsCountChangedEventDto() { }

    /// <summary>
    /// The counts are plain ints and are not checked, so zero or negative values pass through
    /// unchanged.
    /// </summary>
    public AvailableTimeoutsCountChangedEventDto(string fixtureId, int team1TimeoutsCount, int team2TimeoutsCount)
    {
        FixtureId = fixtureId;
        Team1TimeoutsCount = team1TimeoutsCount;
        Team2TimeoutsCount = team2TimeoutsCount;
    }
}
