using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

/// <summary>
/// An action used to record starting of a game-set, as well as the start of the game.
/// </summary>
public class StartGamesetAction : GameAction
{
    public override ActionType Type => ActionType.StartGameset;
    
    [DataMember(Name="gamesetStartTime")]
    public DateTime GamesetStartTime { get; set; }
    
    /// <summary>
    /// Null unless this set's start also marks the start of the game.
    /// </summary>
    [DataMember(Name="gameStartTime")]
    public DateTime? GameStartTime { get; set; }

    /// <summary>
    /// The arguments come as (id, time, set), unlike the base constructor.
    /// </summary>
    public StartGamesetAction(Guid id, DateTime time, int gamesetNumber) : base(id, gamesetNumber, time)
    {
    }
}
