/*
 * Exposes two read-only HTTP GET endpoints that return the current game-setup and match view
 * models for one fixture. Each action passes the fixtureId path segment unchanged to its injected
 * aggregator and returns that result as is.
 */
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using Microsoft.AspNetCore.Mvc;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Api.Diagnostics
{
    /// <summary>
    /// The controller has no route of its own, so each action's Route attribute gives its full
    /// path.
    /// </summary>
    [ApiController]
    [ExcludeFromCodeCoverage]
    public sealed class SnapshotController : ControllerBase
    {
        private readonly GameSetupReadModelAggregator _gameSetupViewModelAggregator;
        private readonly MatchReadModelAggregator _matchViewModelAggregator;

        public SnapshotController(
            GameSetupReadModelAggregator gameSetupViewModelAggregator,
            MatchReadModelAggregator matchViewModelAggregator)
        {
            _gameSetupViewModelAggregator = gameSetupViewModelAggregator;
            _matchViewModelAggregator = matchViewModelAggregator;
        }

        [HttpGet]
        [Route("api/diagnostics/snapshot/gamesetup/{fixtureId}")]
        public GameSetupViewModel GameSetup(string fixtureId)
        {
            // The aggregator alone decides what comes back, including for an unknown fixture; this
            // action adds no check.
            return _gameSetupViewModelAggregator.GetViewModel(fixtureId);
        }

        [HttpGet]
        [Route("api/diagnostics/snapshot/match/{fixtureId}")]
        public MatchViewModel Match(string fixtureId)
        {
            return _matchViewModelAggregator.Get(fixtureId);
        }
    }
}
