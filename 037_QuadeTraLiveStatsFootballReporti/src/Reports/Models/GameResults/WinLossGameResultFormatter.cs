/*
 * Builds the result line for a game with a winner from the winning and losing goalkeepers. It
 * gives the localized Win label with the winner's goalkeeper name and record, then the Loss label
 * with the loser's; team names are not included.
 */
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameResults
{
    public sealed class WinLossGameResultFormatter : IGameResultFormatter
    {
        private readonly Player winningGoalWinnerGoalkeeper;
        private readonly Player winningGoalLoserGoalkeeper;

        public WinLossGameResultFormatter(Player winningGoalWinnerGoalkeeper, Player winningGoalLoserGoalkeeper)
        {
            this.winningGoalWinnerGoalkeeper = winningGoalWinnerGoalkeeper;
            this.winningGoalLoserGoalkeeper = winningGoalLoserGoalkeeper;
        }

        public string GetFormattedGameResult()
        {
            return Resources.Win + FormatGoalkeeper(winningGoalWinnerGoalkeeper) + FormatPlayerCompetitionStats(winningGoalWinnerGoalkeeper, 1, 0) + ". "
                   + Resources.Loss + FormatGoalkeeper(winningGoalLoserGoalkeeper) + FormatPlayerCompetitionStats(winningGoalLoserGoalkeeper, 0, 1) + ".";
        }

        /// <summary>
        /// winDelta and lossDelta are passed to FormatGkWinsLossesDraws with draws fixed at 0;
        /// GetFormattedGameResult passes 1, 0 for the winner and 0, 1 for the loser.
        /// </summary>
        private static string FormatPlayerCompetitionStats(Player player, int winDelta, int lossDelta) => player.FormatIfNotNull(p => p.CompetitionStatistics.FormatGkWinsLossesDraws(winDelta, lossDelta, 0)).WithPrefixAndPostfixIfNotEmpty(" (", ")");
        private static string FormatGoalkeeper(Player player) => player.FormatIfNotNull(p => p.GetLastCommaFirstName()).WithPrefixIfNotEmpty("-");
    }
}
