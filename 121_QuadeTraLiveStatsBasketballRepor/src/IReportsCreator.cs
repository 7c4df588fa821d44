/*
 * Declares the report-building contract: each method takes a context object and returns a Report,
 * with the context type fixed per report. Quarter-by-quarter, player evaluation, start list and
 * plus-minus take the plain ReportContext, while shot, rotation, play-by-play, scoresheet and game
 * book reports take their own context types.
 */
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.BoxScore;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.Scoresheet;
using QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.GameBook;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayByPlay;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;

namespace QuadeTra.LiveStats.Basketball.ReportingService;

/// <summary>
/// One method per report, each returning a Report built from its context; FIBA and ALTAVAN variants
/// share context types except the box score.
/// </summary>
public interface IReportsCreator
{
    // FIBA reports

    Report GenerateBoxScoreReport(BoxScoreReportContext context);

    Report GeneratePlayByPlayReport(PlayByPlayReportContext context);

    Report GenerateQuarterByQuarterReport(ReportContext context);

    Report GenerateScoresheetReport(ScoresheetReportContext context);

    Report GenerateShotChartReport(ShotReportContext context);

    Report GenerateShotAreasReport(ShotReportContext context);

    /// <summary>
    /// The full shot report takes the same context as the chart and areas reports.
    /// </summary>
    Report GenerateFullShotReport(ShotReportContext context);

    Report GeneratePlayerEvaluationReport(ReportContext context);

    Report GenerateStartListReport(ReportContext context);

    Report GenerateRotationsReport(RotationsReportContext context);

    Report GeneratePlayerPlusMinusReport(ReportContext context);

    // ALTAVAN reports
    Report GenerateAltavanGameBookReport(GameBookReportContext context);

    /// <summary>
    /// Fully qualified because the unqualified BoxScoreReportContext resolves to the imported FIBA
    /// namespace.
    /// </summary>
    Report GenerateAltavanBoxScoreReport(AltavanReports.BoxScore.BoxScoreReportContext context);

    Report GenerateAltavanPlayByPlayReport(PlayByPlayReportContext context);

    Report GenerateAltavanShotChartReport(ShotReportContext context);

    Report GenerateAltavanShotAreasReport(ShotReportContext context);

    Report GenerateAltavanFullShotReport(ShotReportContext context);

    Report GenerateAltavanRotationsReport(RotationsReportContext context);

    Report GenerateAltavanPlayerPlusMinusReport(ReportContext context);
}
