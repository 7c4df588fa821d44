/*
 * Common contract for every logged game action, identified by a Guid: its type, time and set
 * number, plus snapshots of court state and score.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IGameAction : IIdentifiable<Guid>
{
    ActionType Type { get; }
    DateTime Time { get; }
    int GamesetNumber { get; }
    bool IsTiebreak { get; set; }
    TimeSpan GamesetClock { get; set; }
    bool IsUserFlagged { get; set; }
    int ActionNumber { get; set; }
    /// <summary>
    /// Implementations override this; for example, a timeout reports finished only once it is
    /// confirmed.
    /// </summary>
    bool IsWorkflowFinished { get; }
    CourtState CourtState { get; set; }
    Score Score { get; set; }
}
