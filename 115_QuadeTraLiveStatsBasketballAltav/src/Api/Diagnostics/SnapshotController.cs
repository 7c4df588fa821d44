/*
 * Serves diagnostic snapshots over HTTP. Each GET route takes a fixture id from the URL, asks the
 * matching injected aggregator for that fixture's view model, and returns it for Web API to
 * serialize.
 */
using System.Diagnostics.CodeAnalysis;
using System.Web.Http;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Api.Diagnostics
{
    [ExcludeFromCodeCoverage]
    public class SnapshotController : ApiController
    {
        private readonly GameSetupReadModelAggregator gameSetupViewModelAggregator;
        private readonly MatchReadModelAggregator matchViewModelAggregator;

        /// <summary>
        /// Both aggregators arrive through the constructor, so whatever resolves controllers must
        /// be able to supply them.
        /// </summary>
        public SnapshotController(GameSetupReadModelAggregator gameSetupViewModelAggregator, MatchReadModelAggregator matchViewModelAggregator)
        {
            this.gameSetupViewModelAggregator = gameSetupViewModelAggregator;
            this.matchViewModelAggregator = matchViewModelAggregator;
        }
        
        [HttpGet]
        [Route("api/diagnostics/snapshot/gamesetup/{fixtureId}")]
        public GameSetupViewModel GameSetup(string fixtureId)
        {
            // The route segment goes to the aggregator as it stands, because this controller does
            // no lookup or validation of its own.
            return gameSetupViewModelAggregator.GetViewModel(fixtureId);
        }

        [HttpGet]
        [Route("api/diagnostics/snapshot/match/{fixtureId}")]
        public MatchViewModel Match(string fixtureId)
        {
            return matchViewModelAggregator.Get(fixtureId);
        }
    }
}
