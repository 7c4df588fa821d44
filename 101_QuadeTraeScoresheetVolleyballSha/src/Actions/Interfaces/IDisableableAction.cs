/*
 * Game action that another action can disable by storing that action's id.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IDisableableAction : IGameAction
{
    Guid? DisabledByActionId { get; set; }

    bool IsDisabled => DisabledByActionId.HasValue;
}
