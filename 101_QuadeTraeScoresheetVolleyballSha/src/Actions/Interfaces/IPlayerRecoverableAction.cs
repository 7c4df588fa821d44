/*
 * Action carrying a settable list of recovered team players; it is not itself an IGameAction.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IPlayerRecoverableAction
{
    List<TeamPlayer> RecoveredPlayers { get; set; }
}
