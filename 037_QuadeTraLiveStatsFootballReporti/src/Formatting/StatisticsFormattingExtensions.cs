/*
 * Renders win-loss-draw records as dash-separated triples through Formatter.FormatIfNotNull,
 * returning an empty string when the record or statistics object is null.
 */
using QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;
using Statistics = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats.Statistics;

namespace QuadeTra.LiveStats.Football.ReportingService.Formatting
{
    public static class StatisticsFormattingExtensions
    {
        public static string FormatWinsLossesDraws(this TeamRecord teamRecord)
        {
            return Formatter.FormatIfNotNull(teamRecord, s => $"{s.Wins}-{s.Losses}-{s.Draws}");
        }

        public static string FormatWinsLossesDraws(this Statistics statistics)
        {
            return Formatter.FormatIfNotNull(statistics, s => $"{s.Wins}-{s.Losses}-{s.Draws}");
        }

        /// <summary>
        /// The deltas are added to the goalkeeper counts before printing, so stored counts 3, 1 and
        /// 0 with winDelta 1 print 4-1-0.
        /// </summary>
        public static string FormatGkWinsLossesDraws(this Statistics statistics, int winDelta = 0, int lossDelta = 0, int drawsDelta = 0)
        {
            return Formatter.FormatIfNotNull(statistics, s =>
                $"{s.WinsAsGk + winDelta}-{s.LossesAsGk + lossDelta}-{s.DrawsAsGk + drawsDelta}");
        }
    }
}
