/*
 * Checks that ExistingGamesHub.TakeGameControl takes over a stored game. The hub finds the game by
 * fixture id in the local game repository, authenticates with that game's stream key, and passes
 * the fixture id to the remote data store handler. Every dependency the test supplies is a Calls
 * proxy, which records each call so the test can assert on it afterwards. The hub receives null
 * for the other three constructor arguments.
 */
using System.Reflection;
using Microsoft.Extensions.Logging.Abstractions;
using QuadeTra.eScoresheet.Volleyball.Hubs.ExistingGames;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Models;
using Xunit;

namespace Volleyball.Program.Tests;

public class TakeoverTests
{
    /// <summary>Test helper: records the calls made on it and answers them with a completed task or the given value.</summary>
    public class Calls : DispatchProxy
    {
        public List<(string Method, object[] Args)> Made { get; } = [];
        private object _answer;

        /// <summary>
        /// Create&lt;T, Calls&gt; builds a proxy that implements T and derives from Calls. The cast
        /// through object recovers that recorder, and the out parameter gives it to the test.
        /// </summary>
        public static T Of<T>(out Calls calls, object answer = null)
        {
            var proxy = Create<T, Calls>();
            calls = (Calls)(object)proxy;
            calls._answer = answer;
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Made.Add((method.Name, args));
            // A Task return gets a completed task. Every other return type, including Task<T>,
            // gets the same _answer, so one proxy can give back only one value.
            return method.ReturnType == typeof(Task) ? Task.CompletedTask : _answer;
        }
    }

    [Fact]
    public async Task A_stored_game_is_taken_over_with_its_stream_key()
    {
        // Every non-Task call on this repository returns this game, whatever id is asked for.
        var games = Calls.Of<ILocalGameRepository>(out _, new LocalGame { FixtureId = "fx-1", StreamKey = "stream-1", GameKind = GameKind.Remote, LastUpdatedAtUtc = DateTime.UtcNow });
        var authentication = Calls.Of<IAuthenticationService>(out var authenticated);
        var remote = Calls.Of<IRemoteDataStoreHandler>(out var taken);
        var hub = new ExistingGamesHub(NullLogger<ExistingGamesHub>.Instance, null, remote, authentication, games, null, null);

        await hub.TakeGameControl(new RequestMetadata { CorrelationId = Guid.NewGuid() }, "fx-1");

        // Single also requires that Authenticate was called exactly once. Its first argument must
        // be the game's stream key.
        Assert.Equal("stream-1", authenticated.Made.Single(c => c.Method == nameof(IAuthenticationService.Authenticate)).Args[0]);
        // The remote handler must have received exactly one call of any kind, and the fixture id
        // must be its first argument.
        Assert.Equal("fx-1", taken.Made.Single().Args[0]);
    }
}
