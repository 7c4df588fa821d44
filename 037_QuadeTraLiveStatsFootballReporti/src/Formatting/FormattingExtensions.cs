/*
 * Builds a shootout kick label from the shirt number and a localized result word joined by a
 * slash; any result other than Scored uses the missed wording.
 */
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Penalty;

namespace QuadeTra.LiveStats.Football.ReportingService.Formatting
{
    public static class FormattingExtensions
    {
        public static string FormatAltavanPenaltyKick(this PenaltyKick penaltyKick)
        {
            string scored = penaltyKick.Result == PenaltyResult.Scored
                ? Resources.ScoredPenaltyShootoutResult
                : Resources.MissedPenaltyShootoutResult;
            return (penaltyKick.Player.Number + "/" + scored);
        }
    }
}
