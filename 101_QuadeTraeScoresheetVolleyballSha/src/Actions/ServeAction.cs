/*
 * A serve within a rally, recording the server and the server's court position. Its rally id is
 * fixed at construction, and another action can disable it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public sealed class ServeAction(Guid id, DateTime time, int gamesetNumber, Guid rallyId)
    : GameAction(id, time, gamesetNumber), IRallyAction
{
    public long ServerId { get; set; }
    public int ServerPosition { get; set; }
    public Guid RallyId { get; } = rallyId;
    public override ActionType Type => ActionType.Serve;
    public Guid? DisabledByActionId { get; set; }
}
