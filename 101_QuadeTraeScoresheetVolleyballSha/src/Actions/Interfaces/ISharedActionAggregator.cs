/*
 * Aggregator contract that groups the event interfaces by area and exposes the dispatcher. It also
 * offers a bootstrapping-started notification and a per-fixture lookup of shared state.
 */
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface ISharedActionAggregator
{
    Dispatcher EventDispatcher { get; }
    IScoreboardEvents ScoreboardEvents { get; }
    IGameNoteEvents GameNoteEvents { get; }
    IGameSetupEvents GameSetupEvents { get; }
    IGamesetEvents GamesetEvents { get; }
    IGameActionEvents GameActionsEvents { get; }
    IMatchEvents MatchEvents { get; }
    IInterruptionEvents InterruptionEvents { get; }
    IScoreReliabilityEvents ScoreReliabilityEvents { get; }
    ISubstitutionEvents SubstitutionEvents { get; }
    IChallengeEvents ChallengeEvents { get; }
    
    event BootstrappingStatusEventHandler BootstrappingStarted;
    
    /// <summary>
    /// Returns the aggregated action log, court, set, setup and score state for one fixture id.
    /// </summary>
    ISharedActionValue GetSharedValue(string fixtureId);
}
