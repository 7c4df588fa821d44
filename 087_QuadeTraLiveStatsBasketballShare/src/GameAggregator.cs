/*
 * Combines the per-fixture action log, game state and game setup aggregators behind one interface
 * and relays match-state changes from the state aggregator to its own subscribers. The constructor
 * subscribes to the state aggregator and Dispose removes that subscription, so the two calls must
 * be paired.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Setups;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators;

public sealed class GameAggregator : IGameAggregator, IDisposable
{
    public event EventHandler<MatchStateChangedEventArgs>? OnMatchStateChanged;

    private readonly ActionLogAggregator _actionLogAggregator;

    private readonly GameStateAggregator _gameStateAggregator;

    private readonly GameSetupAggregator _gameSetupAggregator;

    public GameAggregator(
        ActionLogAggregator actionLogAggregator,
        GameStateAggregator gameStateAggregator,
        GameSetupAggregator gameSetupAggregator)
    {
        _actionLogAggregator = actionLogAggregator;
        _gameStateAggregator = gameStateAggregator;
        _gameSetupAggregator = gameSetupAggregator;

        _gameStateAggregator.OnMatchStateChanged += OnOnMatchStateChanged;
    }

    /// <summary>
    /// Passes the original sender through, so listeners here receive the GameStateAggregator as
    /// sender rather than this object.
    /// </summary>
    private void OnOnMatchStateChanged(object? sender, MatchStateChangedEventArgs e)
    {
        OnMatchStateChanged?.Invoke(sender, e);
    }

    public GameValue GetAggregatedValue(string fixtureId)
    {
        // A new GameValue is built on every call, and each part is requested by fixture id; the
        // action log part comes from its get-or-create method.
        return new GameValue
        {
            ActionLog = _actionLogAggregator.GetOrCreateActionLogValue(fixtureId),
            GameState = _gameStateAggregator.GetAggregatedValue(fixtureId),
            GameSetup = _gameSetupAggregator.GetAggregatedValue(fixtureId)
        };
    }

    public void Dispose()
    {
        _gameStateAggregator.OnMatchStateChanged -= OnOnMatchStateChanged;
    }
}
