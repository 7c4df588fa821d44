/*
 * Builds webcast links from the configured base URL. It returns null when the base, the league
 * abbreviation or the match id is null or empty.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

using QuadeTra.LiveStats.Configuration.Environments;

public class LiveStatsWebcastUrlFormatter
{
    private readonly ILiveStatsEnvironment _environment;

    public bool UseWebcastUrl => !string.IsNullOrEmpty(_environment?.Configuration?.WebcastUrl);

    public LiveStatsWebcastUrlFormatter(ILiveStatsEnvironment environment)
    {
        _environment = environment;
    }

    public string FormatWebcastUrl(string leagueAbbreviation,
                                   string matchId)
    {
        if (string.IsNullOrEmpty(_environment?.Configuration?.WebcastUrl)
            || string.IsNullOrEmpty(leagueAbbreviation)
            || string.IsNullOrEmpty(matchId))
        {
            return null;
        }

        // With base B, league L1 and match 42 the result is B/webcast/L1/42/, including the
        // trailing slash.
        return $"{_environment.Configuration.WebcastUrl}/webcast/{leagueAbbreviation}/{matchId}/";
    }
}
