/*
 * Serializable summary of one stored game, as listed in the UI.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.LiveStats.Hubs.Game.Models;
using GameState = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.GameState;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames.Models;

[DataContract]
public class ExistingGame
{
    [DataMember(Name = "fixtureId")] public string FixtureId { get; set; }

    [DataMember(Name = "competitionName")] public string CompetitionName { get; set; }

    /// <summary>
    /// Nullable, so a game without a scheduled date serializes without a value.
    /// </summary>
    [DataMember(Name = "scheduledDate")] public DateTime? ScheduledDate { get; set; }

    [DataMember(Name = "court")] public string Court { get; set; }

    [DataMember(Name = "teamOne")] public string TeamOne { get; set; }

    [DataMember(Name = "teamTwo")] public string TeamTwo { get; set; }

    [DataMember(Name = "lastUpdatedOn")] public DateTime LastUpdatedOn { get; set; }

    [DataMember(Name = "gameState")] public GameState GameState { get; set; }

    [DataMember(Name = "gameKind")] public GameKind GameKind { get; set; }

    [DataMember(Name = "applicationVersion")]
    public string ApplicationVersion { get; set; }

    /// <summary>
    /// ModelTranslator never sets this, so it is false unless another caller assigns it.
    /// </summary>
    [DataMember(Name = "isGameSupported")] public bool IsGameSupported { get; set; }
}
