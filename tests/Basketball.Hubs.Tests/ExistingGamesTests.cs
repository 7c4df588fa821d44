/*
 * Checks how ExistingGamesReadModelAggregator moves a stored game through its states as match
 * events arrive. Stand<T> builds interface implementations at run time on DispatchProxy and sends
 * each call to a lambda. ExistingGames uses it to capture the handler the aggregator passes to
 * SubscribeToIndividualEvents, and makes the game data manager return one shared LocalGame. A test
 * can then push events through the captured handler and read the state off that same object.
 */
using System.Reflection;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.GameLifecycle;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Models;
using Xunit;

namespace Basketball.Hubs.Tests;

/// <summary>
/// An interface stand-in: each call goes to the given function, or returns the default of its
/// return type.
/// </summary>
public class Stand<T> : DispatchProxy where T : class
{
    /// <summary>
    /// Null when Of is called without a function; every call then yields null, or the default for a
    /// value-type return.
    /// </summary>
    private Func<MethodInfo, object[], object> _calls;

    public static T Of(Func<MethodInfo, object[], object> calls = null)
    {
        // DispatchProxy.Create returns an object that both implements T and is a Stand<T>, which
        // is why the cast through object succeeds.
        var proxy = Create<T, Stand<T>>();
        ((Stand<T>)(object)proxy)._calls = calls;
        return proxy;
    }

    protected override object Invoke(MethodInfo method, object[] args)
    {
        var result = _calls?.Invoke(method, args);
        // A null result for a value-type return would fail when the proxy unboxes it, so a bool
        // method with no answer gets false and an int method gets 0.
        if (result == null && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
        {
            return Activator.CreateInstance(method.ReturnType);
        }
        return result;
    }
}

public class ExistingGamesTests
{
    private const string FixtureId = "fixture-1";

    private static (Action<Event> Send, LocalGame Game) ExistingGames()
    {
        var game = new LocalGame { FixtureId = FixtureId, StreamKey = FixtureId, GameKind = GameKind.Manual, LastUpdatedAtUtc = DateTime.UtcNow, GameState = GameState.InGame };
        // Stays null until the aggregator subscribes, which must happen inside its constructor for
        // send to be set on return.
        Action<Event> send = null;
        var subscriber = Stand<IEventStreamSubscriber>.Of((method, args) =>
        {
            if (method.Name == nameof(IEventStreamSubscriber.SubscribeToIndividualEvents))
            {
                send = (Action<Event>)args[0];
            }
            return null;
        });
        var gameDataManager = Stand<IGameDataManager>.Of((method, _) => method.Name switch
        {
            nameof(IGameDataManager.GetNonArchivedGames) => new[] { game },
            nameof(IGameDataManager.GetGame) => game,
            _ => null,
        });
        var games = new CachedExistingGamesProvider(Stand<ILocalGameRepository>.Of(), gameDataManager, Stand<IGameLifecycleTracker>.Of(), false);
        _ = new ExistingGamesReadModelAggregator(subscriber, gameDataManager, games, null);
        return (send, game);
    }

    [Fact]
    public void A_match_completed_after_its_regular_finish_is_stored_as_completed()
    {
        var (send, game) = ExistingGames();

        send(new MatchFinishedEventDto { FixtureId = FixtureId, SequenceNo = 1, ActionId = null });
        Assert.Equal(GameState.Finished, game.GameState);

        // The game must first be Finished; only then does completion move it on to Completed.
        send(new MatchCompletedEventDto { FixtureId = FixtureId, SequenceNo = 2, ActionId = null, FlaggedActionsCount = 0 });
        Assert.Equal(GameState.Completed, game.GameState);
    }
}
