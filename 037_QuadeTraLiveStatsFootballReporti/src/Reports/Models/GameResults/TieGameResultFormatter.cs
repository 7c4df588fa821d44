/*
 * Builds the result line for a drawn game. It lists the away team first and then the home team,
 * each followed by its goalkeeper's name, written surname then first name, and that goalkeeper's
 * competition record in parentheses.
 */
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameResults
{
    public sealed class TieGameResultFormatter : IGameResultFormatter
    {
        private readonly Team homeTeam;
        private readonly Player homeTeamGoalkeeper;
        private readonly Team awayTeam;
        private readonly Player awayTeamGoalkeeper;

        public TieGameResultFormatter(Team homeTeam, Player homeTeamGoalkeeper, Team awayTeam, Player awayTeamGoalkeeper)
        {
            this.homeTeam = homeTeam;
            this.homeTeamGoalkeeper = homeTeamGoalkeeper;
            this.awayTeam = awayTeam;
            this.awayTeamGoalkeeper = awayTeamGoalkeeper;
        }

        public string GetFormattedGameResult()
        {
            // The away segment ends with ". " and the home segment with ".", so the line reads as
            // two sentences: away first, then home.
            return awayTeam.Name + FormatGoalkeeper(awayTeamGoalkeeper) + FormatPlayerCompetitionStats(awayTeamGoalkeeper) + ". "
                   + homeTeam.Name + FormatGoalkeeper(homeTeamGoalkeeper) + FormatPlayerCompetitionStats(homeTeamGoalkeeper) + ".";
        }

        /// <summary>
        /// The arguments 0, 0, 1 follow the wins, losses, draws order in the method name; the
        /// win/loss formatter passes 1, 0 or 0, 1 in the first two places instead.
        /// </summary>
        private static string FormatPlayerCompetitionStats(Player player) => player.FormatIfNotNull(p => p.CompetitionStatistics.FormatGkWinsLossesDraws(0, 0, 1)).WithPrefixAndPostfixIfNotEmpty(" (", ")");
        private static string FormatGoalkeeper(Player player) => player.FormatIfNotNull(p => p.GetLastCommaFirstName()).WithPrefixIfNotEmpty("-");
    }
}
