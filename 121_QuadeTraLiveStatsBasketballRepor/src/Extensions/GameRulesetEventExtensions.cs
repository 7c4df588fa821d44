using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Extensions
{
    /// <summary>
    /// Maps ruleset report settings onto the printing contracts. Each mapping is one-to-one and
    /// throws on values it does not list, so a new ruleset member fails at conversion time instead
    /// of printing the wrong report.
    /// </summary>
    [PublicAPI]
    public static class GameRulesetEventExtensions
    {
        /// <summary>
        /// Keeps input order and length. A single unmapped member makes the whole conversion throw,
        /// so no partial array is returned.
        /// </summary>
        public static ReportType[] ToEventReportTypes(this IReadOnlyCollection<Rulesets.Models.Reports.ReportType> value)
        {
            // ToArray runs the mapping eagerly, so any ArgumentOutOfRangeException surfaces here
            // and not later when the result is enumerated.
            return value.Select(x => ToEventReportType(x)).ToArray();
        }

        /// <summary>
        /// Maps by member name, not by numeric value, so the two enums may number their members
        /// differently. Any member added to the ruleset enum needs a case here.
        /// </summary>
        public static ReportType ToEventReportType(this Rulesets.Models.Reports.ReportType value)
        {
            switch (value)
            {
                case Rulesets.Models.Reports.ReportType.ActionSummary:
                    return ReportType.ActionSummary;
                case Rulesets.Models.Reports.ReportType.BoxScore:
                    return ReportType.BoxScore;
                case Rulesets.Models.Reports.ReportType.PlayByPlay:
                    return ReportType.PlayByPlay;
                case Rulesets.Models.Reports.ReportType.GameReport:
                    return ReportType.GameReport;
                case Rulesets.Models.Reports.ReportType.ManualActions:
                    return ReportType.ManualActions;
                case Rulesets.Models.Reports.ReportType.PlayerStatisticsAnalysis:
                    return ReportType.PlayerStatisticsAnalysis;
                case Rulesets.Models.Reports.ReportType.LitigatedOver15Seconds:
                    return ReportType.LitigatedOver15Seconds;
                case Rulesets.Models.Reports.ReportType.AdjustedEvents:
                    return ReportType.AdjustedEvents;
                case Rulesets.Models.Reports.ReportType.PlayerAnalysisReport:
                    return ReportType.PlayerAnalysisReport;
                case Rulesets.Models.Reports.ReportType.OfficialsReport:
                    return ReportType.OfficialsReport;
                case Rulesets.Models.Reports.ReportType.RefereesReport:
                    return ReportType.RefereesReport;
                case Rulesets.Models.Reports.ReportType.SpecifiedLineups:
                    return ReportType.SpecifiedLineups;
                case Rulesets.Models.Reports.ReportType.RefereesStatisticsAnalysis:
                    return ReportType.RefereesStatisticsAnalysis;
                case Rulesets.Models.Reports.ReportType.TeamStatisticsAnalysis:
                    return ReportType.TeamStatisticsAnalysis;
                case Rulesets.Models.Reports.ReportType.ChallengeSummary:
                    return ReportType.ChallengeSummary;
                case Rulesets.Models.Reports.ReportType.OptionalChallengeSummary:
                    return ReportType.OptionalChallengeSummary;
                case Rulesets.Models.Reports.ReportType.TeamPage:
                    return ReportType.TeamPage;
                case Rulesets.Models.Reports.ReportType.BoxScoreWithPlayByPlayByQuarter:
                    return ReportType.BoxScoreWithPlayByPlayByQuarter;
                case Rulesets.Models.Reports.ReportType.ShotChart:
                    return ReportType.ShotChart;
                case Rulesets.Models.Reports.ReportType.Scoresheet:
                    return ReportType.Scoresheet;
                case Rulesets.Models.Reports.ReportType.TeamComparison:
                    return ReportType.TeamComparison;
                case Rulesets.Models.Reports.ReportType.LeadSummary:
                    return ReportType.LeadSummary;
                case Rulesets.Models.Reports.ReportType.PlayerMinutes:
                    return ReportType.PlayerMinutes;
                case Rulesets.Models.Reports.ReportType.RotationSummary:
                    return ReportType.RotationSummary;

                // Covers both members without a case and undefined numeric values cast into the
                // enum.
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Only the four report types rendered in box score layout are accepted. Every other report
        /// type throws, so callers must check the type before calling.
        /// </summary>
        public static BoxScoreType ToBoxScoreType(this Rulesets.Models.Reports.ReportType value)
        {
            switch (value)
            {
                case Rulesets.Models.Reports.ReportType.BoxScore:
                    return BoxScoreType.BoxScore;
                case Rulesets.Models.Reports.ReportType.PlayByPlay:
                    return BoxScoreType.PlayByPlay;
                case Rulesets.Models.Reports.ReportType.BoxScoreWithPlayByPlayByQuarter:
                    return BoxScoreType.BoxScoreWithPlayByPlayByQuarter;
                case Rulesets.Models.Reports.ReportType.GameReport:
                    return BoxScoreType.GameReport;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Only A4 and Letter are supported. Any other ruleset paper size throws instead of falling
        /// back to a default.
        /// </summary>
        public static Reporting.PaperKind ToReportPaperKind(this Rulesets.Models.Reports.PaperKind paperKind)
        {
            switch (paperKind)
            {
                case Rulesets.Models.Reports.PaperKind.A4:
                    return Reporting.PaperKind.A4;
                case Rulesets.Models.Reports.PaperKind.Letter:
                    return Reporting.PaperKind.Letter;
                default:
                    throw new ArgumentOutOfRangeException(nameof(paperKind), paperKind, null);
            }
        }

        /// <summary>
        /// Copies each side unchanged, so both margin types must use the same unit. The parameter
        /// holds margins despite being named paperKind.
        /// </summary>
        public static Reporting.PageMargins ToReportPageMargins(this Rulesets.Models.Reports.PageMargins paperKind)
        {
            return new Reporting.PageMargins
                               {
                                   Left = paperKind.Left,
                                   Right = paperKind.Right,
                                   Top = paperKind.Top,
                                   Bottom = paperKind.Bottom
            };
        }

    }
}
