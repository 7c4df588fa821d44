/*
 * Builds a match's webcast address from the environment's configured base URL, a league
 * abbreviation and a match id.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    public class LiveStatsWebcastUrlFormatter
    {
        private readonly LiveStatsEnvironment environment;

        public LiveStatsWebcastUrlFormatter(LiveStatsEnvironment environment)
        {
            this.environment = environment;
        }

        public string FormatWebcastUrl(string leagueAbbreviation, string matchId)
        {
            // A missing environment, configuration or base URL, or an empty league abbreviation or
            // match id, returns null rather than a partial address.
            if (string.IsNullOrEmpty(environment?.Configuration?.WebcastUrl) || 
                string.IsNullOrEmpty(leagueAbbreviation) || string.IsNullOrEmpty(matchId))
            {
                return null;
            }

            return $"{environment.Configuration.WebcastUrl}/webcast/{leagueAbbreviation}/{matchId}/";
        }
    }
}
