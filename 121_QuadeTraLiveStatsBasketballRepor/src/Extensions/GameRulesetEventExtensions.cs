/*
 * Converts report settings from the ruleset models into the printing and reporting contracts:
 * report kinds, box score variants, paper size and page margins. Each enum conversion is a switch
 * that maps one value at a time and throws ArgumentOutOfRangeException for any value it has no
 * case for. A new ruleset member therefore needs a matching case here before it can be converted.
 * The collection overload runs every element through the single-value mapping. None of the methods
 * share state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Extensions
{
    [PublicAPI]
    public static class GameRulesetEventExtensions
    {
        /// <summary>
        /// ToArray runs the mapping at once, so an unmapped element throws here rather than later
        /// when the result is read. An empty collection gives an empty array.
        /// </summary>
        public static ReportType[] ToEventReportTypes(this IReadOnlyCollection<Rulesets.Models.Reports.ReportType> value)
        {
            return value.Select(x => ToEventReportType(x)).ToArray();
        }

        /// <summary>
        /// The names do not always match. Ruleset members with a Fiba prefix map to printing
        /// members without it, for example FibaShotChart becomes ShotChart, but FibaBoxScore keeps
        /// its prefix. Scoresheet maps to ScoreSheet.
        /// </summary>
        public static ReportType ToEventReportType(this Rulesets.Models.Reports.ReportType value)
        {
            switch (value)
            {
                case Rulesets.Models.Reports.ReportType.StandardBoxScore:
                    return ReportType.StandardBoxScore;
                case Rulesets.Models.Reports.ReportType.AdvancedBoxScore:
                    return ReportType.AdvancedBoxScore;
                case Rulesets.Models.Reports.ReportType.AdvancedSinglePageBoxScore:
                    return ReportType.AdvancedSinglePageBoxScore;
                case Rulesets.Models.Reports.ReportType.Scoresheet:
                    return ReportType.ScoreSheet;
                case Rulesets.Models.Reports.ReportType.FibaBoxScore:
                    return ReportType.FibaBoxScore;
                case Rulesets.Models.Reports.ReportType.FibaPlayByPlay:
                    return ReportType.PlayByPlay;
                case Rulesets.Models.Reports.ReportType.FibaPlayByPlayScoring:
                    return ReportType.PlayByPlayScoring;
                case Rulesets.Models.Reports.ReportType.FibaQuarterByQuarter:
                    return ReportType.QuarterByQuarter;
                case Rulesets.Models.Reports.ReportType.FibaShotAreas:
                    return ReportType.ShotAreas;
                case Rulesets.Models.Reports.ReportType.FibaShotChart:
                    return ReportType.ShotChart;
                case Rulesets.Models.Reports.ReportType.FibaPlayerEvaluation:
                    return ReportType.PlayerEvaluation;
                case Rulesets.Models.Reports.ReportType.FibaStartList:
                    return ReportType.StartList;
                case Rulesets.Models.Reports.ReportType.FibaLineUpAnalysis:
                    return ReportType.LineUpAnalysis;
                case Rulesets.Models.Reports.ReportType.FibaRotationsSummary:
                    return ReportType.RotationsSummary;
                case Rulesets.Models.Reports.ReportType.FibaPlayerPlusMinus:
                    return ReportType.PlayerPlusMinus;
                case Rulesets.Models.Reports.ReportType.AltavanBoxScore:
                    return ReportType.AltavanBoxScore;
                case Rulesets.Models.Reports.ReportType.AltavanPlayByPlay:
                    return ReportType.AltavanPlayByPlay;
                case Rulesets.Models.Reports.ReportType.AltavanShotAreas:
                    return ReportType.AltavanShotAreas;
                case Rulesets.Models.Reports.ReportType.AltavanShotChart:
                    return ReportType.AltavanShotChart;
                case Rulesets.Models.Reports.ReportType.AltavanLineUpAnalysis:
                    return ReportType.AltavanLineUpAnalysis;
                case Rulesets.Models.Reports.ReportType.AltavanRotationsSummary:
                    return ReportType.AltavanRotationsSummary;
                case Rulesets.Models.Reports.ReportType.AltavanPlayerPlusMinus:
                    return ReportType.AltavanPlayerPlusMinus;
                case Rulesets.Models.Reports.ReportType.AltavanGameBook:
                    return ReportType.AltavanGameBook;
                case Rulesets.Models.Reports.ReportType.AltavanSimpleBoxScore:
                    return ReportType.AltavanSimpleBoxScore;

                // This branch is also reached by an integer cast to the enum that matches no named
                // member.
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Only the four box score report kinds have a box score variant. Any other report kind,
        /// such as Scoresheet, throws, so callers must filter to box score reports before calling
        /// this.
        /// </summary>
        public static BoxScoreType ToBoxScoreType(this Rulesets.Models.Reports.ReportType value)
        {
            switch (value)
            {
                case Rulesets.Models.Reports.ReportType.StandardBoxScore:
                    return BoxScoreType.Standard;
                case Rulesets.Models.Reports.ReportType.FibaBoxScore:
                    return BoxScoreType.Fiba;
                case Rulesets.Models.Reports.ReportType.AdvancedBoxScore:
                    return BoxScoreType.Advanced;
                case Rulesets.Models.Reports.ReportType.AdvancedSinglePageBoxScore:
                    return BoxScoreType.AdvancedSinglePageBoxScore;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Only A4 and Letter are supported. Any other paper kind throws instead of falling back to
        /// a default size.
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
        /// Copies the four sides one by one without converting or checking them, so the values keep
        /// the units used by the ruleset model.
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
