/*
 * Disableable action tied to a rally by a read-only rally id.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IRallyAction : IDisableableAction
{
    Guid RallyId { get; }
}
