/*
 * Per-fixture shared state: action log, court state, set, setup and score. It also holds the
 * rebootstrapping flag, the last event sequence number and typed action lookups.
 */
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

public interface ISharedActionValue
{
    ActionLogValue ActionLog { get; }
    CourtStateValue CourtState { get; }
    GamesetValue Gameset { get; }
    SetupValue Setup { get; }
    GameScoreValue GameScore { get; }
    bool IsRebootstrapping { get; }
    int LastEventSequenceNo { get; }

    T GetGameAction<T>(Guid id) where T : IGameAction;
    List<T> GetGameActions<T>() where T : IGameAction;
}
