/*
 * Game action carrying a settable point; rallies and sanctions implement it.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IScoreChangingGameAction : IGameAction
{
    PointAction Point { get; set; }
}
