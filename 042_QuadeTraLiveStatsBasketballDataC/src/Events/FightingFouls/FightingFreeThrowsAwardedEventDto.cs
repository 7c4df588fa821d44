/*
 * Carries how many free throws each team receives after a fight, with one count per team.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;

[DataContract]
public sealed class FightingFreeThrowsAwardedEventDto : GameActionEventDto
{
    public FightingFreeThrowsAwardedEventDto()
    {
    }

    /// <summary>
    /// The counts are stored as given. Nothing here rejects zero, negative values or an unequal
    /// split.
    /// </summary>
    public FightingFreeThrowsAwardedEventDto(
        string fixtureId, int gameActionId, int team1Count, int team2Count) : base(fixtureId, gameActionId)
    {
        Team1Count = team1Count;
        Team2Count = team2Count;
    }

    [DataMember(Name = "team1Count")]
    public int Team1Count { get; set; }

    [DataMember(Name = "team2Count")]
    public int Team2Count { get; set; }
}
