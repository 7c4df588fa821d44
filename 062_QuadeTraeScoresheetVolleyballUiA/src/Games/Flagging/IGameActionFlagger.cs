/*
 * Contract for recomputing flags on game actions after one action changes.
 */
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging;

public interface IGameActionFlagger
{
    bool IsCurrentGamesetFlagger { get; }
    
    /// <summary>
    /// Receives the changed action and the full action array for the fixture, and returns the
    /// actions whose flags it has updated.
    /// </summary>
    IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction, GameAction[] actions);
}
