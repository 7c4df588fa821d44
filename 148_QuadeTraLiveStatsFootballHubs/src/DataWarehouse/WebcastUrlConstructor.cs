/*
 * Builds the webcast address for a fixture. When the fixture configuration allows webcasts, it
 * reads the stored game's setup for the league abbreviation and match id and hands both to the
 * formatter; otherwise it returns null.
 */
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;
using QuadeTra.LiveStats.Football.Hubs.Games;
using QuadeTra.LiveStats.Football.LocalStorage.PreGameData;
using QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.Football.Hubs.DataWarehouse
{
    public class WebcastUrlConstructor
    {
        private readonly ILocalGameRepository _gamesRepository;
        private readonly LiveStatsWebcastUrlFormatter _webcastUrlFormatter;
        private readonly FixtureConfiguration _fixtureConfiguration;

        public WebcastUrlConstructor(ILocalGameRepository gamesRepository, LiveStatsWebcastUrlFormatter webcastUrlFormatter,
            FixtureConfiguration fixtureConfiguration)
        {
            _gamesRepository = gamesRepository;
            _webcastUrlFormatter = webcastUrlFormatter;
            _fixtureConfiguration = fixtureConfiguration;
        }

        public string ConstructWebcastUrl(string fixtureId)
        {
            if (!_fixtureConfiguration.IsWebcastAvailable)
                return null;
            
            // Each step is null-conditional, so an unknown fixture or an incomplete setup yields
            // null parts, which are still passed to the formatter rather than ending the method
            // here.
            var gameSetup = _gamesRepository.Get(fixtureId)?.GetSetupData<GameSetup>();    
            var leagueAbbreviation = gameSetup?.League?.Abbreviation?.Local;
            var fixtureCode = gameSetup?.Match?.MatchId?.Id?.ToString();

            return _webcastUrlFormatter.FormatWebcastUrl(leagueAbbreviation, fixtureCode);
        }
    }
}
