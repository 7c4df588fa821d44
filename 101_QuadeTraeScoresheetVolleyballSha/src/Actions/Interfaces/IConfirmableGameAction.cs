/*
 * Adds a settable confirmation flag to a game action.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IConfirmableGameAction : IGameAction
{
    bool IsConfirmed { get; set; }
}
