/*
 * Builds a webcast link from the configured base address, league abbreviation and match id,
 * returning null when any of the three is null or empty.
 */
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    public class LiveStatsWebcastUrlFormatter
    {
        private readonly ILiveStatsEnvironment _environment;

        public LiveStatsWebcastUrlFormatter(ILiveStatsEnvironment environment)
        {
            _environment = environment;
        }

        public string FormatWebcastUrl(string leagueAbbreviation, string matchId)
        {
            if (string.IsNullOrEmpty(_environment?.Configuration?.WebcastUrl) || string.IsNullOrEmpty(leagueAbbreviation) || string.IsNullOrEmpty(matchId))
                return null;

            // For example, base B, league L and match 5 give B/webcast/L/5/ with a trailing slash.
            return $"{_environment.Configuration.WebcastUrl}/webcast/{leagueAbbreviation}/{matchId}/";
        }
    }
}
