/*
 * Holds the fixture summary attached to a remote game's status: schedule, team names, sets won,
 * competition and game state. Each property's serialized name is fixed by DataMember, independent
 * of the C# property name.
 */
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore.Models;

[DataContract]
public class FixtureMetadata
{
    [DataMember(Name = "scheduledOn")]
    public DateTime? ScheduledOn { get; set; }

    [DataMember(Name = "teamOneName")]
    public string? TeamOneName { get; set; }

    [DataMember(Name = "teamTwoName")]
    public string? TeamTwoName { get; set; }

    /// <summary>
    /// Sets won are plain ints, so a missing value reads as 0 rather than null, unlike the nullable
    /// names and date.
    /// </summary>
    [DataMember(Name = "teamOneGamesetsWon")]
    public int TeamOneGamesetsWon { get; set; }

    [DataMember(Name = "teamTwoGamesetsWon")]
    public int TeamTwoGamesetsWon { get; set; }
    
    [DataMember(Name = "competitionName")]
    public string? CompetitionName { get; set; }
    
    [DataMember(Name = "gameState")]
    public GameState GameState { get; set; }
}
