/*
 * Data contract for the whole game view model. It holds fixture id, kind, setup, action log,
 * scoreboard, state, interruption, score reliability and notes. GameService builds it either from
 * local storage or from the shared aggregated value. Each DataMember Name fixes the serialized
 * key, so renaming one changes the wire format.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;
using QuadeTra.LiveStats.Hubs.Game.Models;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;

[DataContract]
public class Game
{
    [DataMember(Name = "fixtureId")]
    public string FixtureId { get; set; }

    [DataMember(Name = "gameKind")]
    public GameKind GameKind { get; set; }

    [DataMember(Name = "setup")]
    public Setup.Setup Setup { get; set; }

    [DataMember(Name = "actionLog")]
    public List<GameAction> ActionLog { get; set; }

    [DataMember(Name = "scoreboard")]
    public Scoreboard Scoreboard { get; set; }

    [DataMember(Name = "gameState")]
    public GameState GameState { get; set; }

    /// <summary>
    /// This is nullable, and the local-storage path sets it to null explicitly.
    /// </summary>
    [DataMember(Name = "interruptionType")]
    public InterruptionType? InterruptionType { get; set; }

    [DataMember(Name = "scoreReliabilityType")]
    public ScoreReliabilityType ScoreReliabilityType { get; set; }

    [DataMember(Name = "gameNotes")]
    public List<GameNote> GameNotes { get; set; }

}
