/*
 * Exposes two read-only HTTP diagnostics endpoints. One reports the build version of the assembly
 * that holds these controllers. The other returns the current game-setup or match read model for a
 * fixture id taken from the URL. The snapshot endpoints keep no state of their own: they pass the
 * id to the injected aggregators and return whatever those produce, which Web API then serializes.
 */
namespace QuadeTra.LiveStats.Basketball.WinDesktop.Api.Diagnostics
{
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Web.Http;

    using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
    using QuadeTra.LiveStats.Basketball.Hubs.Match;

    [ExcludeFromCodeCoverage]
    public class DiagnosticsController : ApiController
    {
        public DiagnosticsController()
        {
        }

        [HttpGet]
        [Route("api/diagnostics/version")]
        public string Version()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }

    [ExcludeFromCodeCoverage]
    public class SnapshotController : ApiController
    {
        private readonly GameSetupReadModelAggregator gameSetupViewModelAggregator;
        private readonly MatchReadModelAggregator matchViewModelAggregator;

        public SnapshotController(GameSetupReadModelAggregator gameSetupViewModelAggregator, MatchReadModelAggregator matchViewModelAggregator)
        {
            this.gameSetupViewModelAggregator = gameSetupViewModelAggregator;
            this.matchViewModelAggregator = matchViewModelAggregator;
        }

        [HttpGet]
        [Route("api/diagnostics/snapshot/gamesetup/{fixtureId}")]
        public GameSetupViewModel GameSetup(string fixtureId)
        {
            return this.gameSetupViewModelAggregator.GetViewModel(fixtureId);
        }

        [HttpGet]
        [Route("api/diagnostics/snapshot/match/{fixtureId}")]
        public MatchViewModel Match(string fixtureId)
        {
            return this.matchViewModelAggregator.Get(fixtureId);
        }
    }
}
