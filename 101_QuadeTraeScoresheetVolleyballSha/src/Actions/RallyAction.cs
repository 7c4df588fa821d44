/*
 * A rally log entry pairing its serve with its point and serving team; it changes the score and
 * can be disabled by another action.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public class RallyAction(Guid id, DateTime time, int gamesetNumber) : GameAction(id, time, gamesetNumber),
    IScoreChangingGameAction, IDisableableAction
{
    public TeamId ServingTeam { get; set; }
    public Guid? DisabledByActionId { get; set; }
    /// <summary>
    /// Redeclared because the interface's default member is only reachable through the interface.
    /// </summary>
    public bool IsDisabled => DisabledByActionId.HasValue;
    public override ActionType Type => ActionType.Rally;
    public ServeAction Serve { get; set; }
    public PointAction Point { get; set; }
}
