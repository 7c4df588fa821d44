/*
 * Adds a settable duration to an action; it does not extend IGameAction.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IDurationGameAction
{
    TimeSpan Duration { get; set; }
}
