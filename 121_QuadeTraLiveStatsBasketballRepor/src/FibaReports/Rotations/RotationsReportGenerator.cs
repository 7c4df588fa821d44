/*
 * Builds the HTML body for the rotations and line-up FIBA reports. It hands the fixture, names
 * format, text direction and its injected services to RotationsGeneratorHelper.
 * RotationsReportType is set from outside and decides two things: the output the helper produces,
 * and the ReportType the base class sees. LineUp maps to LineUpAnalysis, and every other value
 * maps to RotationsSummary.
 */
using DataContracts = QuadeTra.LiveStats.Basketball.DataContracts;


using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Reporting;

using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.ReportHeader;
using RazorLight;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.Rotations;

/// <summary>
/// Represents a Rotations report.
/// </summary>
internal class RotationsReportGenerator : FibaReportGeneratorBase
{
    private readonly PlayersOnCourtReadModelAggregator _playersOnCourtAggregator;
    private readonly BoxScoreService _boxScoreAggregator;

    public RotationsReportType RotationsReportType { get; set; }

    /// <summary>
    /// The players-on-court aggregator and the box score service are kept only so they can be
    /// passed to the helper. All other dependencies go to the base class.
    /// </summary>
    public RotationsReportGenerator(
        IGameAggregator gameAggregator,
        ScoreService scoreService,
        IGameRulesetProvider gameRulesetProvider,
        IPrintSettingsProvider printSettingsProvider,
        IReportPdfGenerator reportPdfGenerator,
        PlayersOnCourtReadModelAggregator playersOnCourtAggregator,
        BoxScoreService boxScoreAggregator,
        IRazorLightEngine razorLightEngine)
        : base(
              gameAggregator,
              scoreService,
              gameRulesetProvider,
              printSettingsProvider,
              reportPdfGenerator,
              razorLightEngine)
    {
        _playersOnCourtAggregator = playersOnCourtAggregator;
        _boxScoreAggregator = boxScoreAggregator;
    }

    /// <summary>
    /// A new helper is created on every call using the current Context, so changes to Context or
    /// RotationsReportType before this call are picked up.
    /// </summary>
    protected override string GenerateReportBodyHtml()
    {
        var helper = new RotationsGeneratorHelper(
            Context.FixtureId,
            ScoreService,
            _playersOnCourtAggregator,
            _boxScoreAggregator,
            GameAggregator,
            RazorLightEngine,
            Context.NamesFormat,
            IsRtlLanguage());

        return helper.GenerateFibaReportBodyHtml(RotationsReportType);
    }

    /// <summary>
    /// Every type except LineUp maps to the rotations summary.
    /// </summary>
    protected override DataContracts.Printing.ReportType ReportType => RotationsReportType is not RotationsReportType.LineUp ?
                                                            DataContracts.Printing.ReportType.RotationsSummary :
                                                            DataContracts.Printing.ReportType.LineUpAnalysis;
    /// <summary>
    /// The template list comes from the helper, so the paths stay in line with the templates it
    /// renders.
    /// </summary>
    public override string[] TemplatePaths => RotationsGeneratorHelper.GetFibaTemplatePaths;
}
