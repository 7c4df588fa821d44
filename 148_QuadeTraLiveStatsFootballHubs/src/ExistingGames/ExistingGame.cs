/*
 * Serializable summary of one stored game, as sent to hub clients in the existing-games list. Each
 * property has an explicit lower-camel-case member name. IsRemote has no stored value of its own;
 * it is worked out from FixtureId each time it is read.
 */
using QuadeTra.LiveStats.Core;
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;

namespace QuadeTra.LiveStats.Football.Hubs.ExistingGames;

[DataContract]
public class ExistingGame
{
    [DataMember(Name = "fixtureId")]
    public string? FixtureId { get; set; }

    /// <summary>
    /// Re-evaluated from FixtureId on every read, so it changes whenever FixtureId changes.
    /// </summary>
    [DataMember(Name = "isRemote")]
    public bool IsRemote => FixtureKeyHelper.MatchesLiveStreamKeyFormat(FixtureId);

    [DataMember(Name = "isLoadedForPostGameEdits")]
    public bool IsLoadedForPostGameEdits { get; set; }

    [DataMember(Name = "competitionName")]
    public string? CompetitionName { get; set; }

    [DataMember(Name = "scheduledDate")]
    public DateTime? ScheduledDate { get; set; }

    [DataMember(Name = "team1Name")]
    public string? TeamOneName { get; set; }

    [DataMember(Name = "team2Name")]
    public string? TeamTwoName { get; set; }

    [DataMember(Name = "lastUpdatedOn")]
    public DateTime LastUpdatedOn { get; set; }

    [DataMember(Name = "gameState")]
    public GameState GameState { get; set; }
}
