/*
 * Renders the body of the FIBA shot chart or shot areas report through ShotReportGeneratorHelper.
 * ShotReportType chooses both the template and the ReportType the base class sees, with the same
 * rule for each. The player id lists and the 2-pointer, 3-pointer, made and missed flags are
 * public properties set before generation. They are forwarded to the helper unchanged, along with
 * the context's time range.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.ReportHeader;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using RazorLight;
using QuadeTra.LiveStats.Basketball.ReportingService.Properties;
using QuadeTra.LiveStats.Reporting;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.ShotReports;
internal class ShotReportGenerator : FibaReportGeneratorBase
{
    /// <summary>
    /// These two names are the only templates listed in TemplatePaths, and the body uses exactly
    /// one of them.
    /// </summary>
    private const string ShotChartTemplateName = "FibaReports.ShotReports.ShotChartTemplate.cshtml";
    private const string ShotAreasTemplateName = "FibaReports.ShotReports.ShotAreasTemplate.cshtml";

    /// <summary>
    /// Any value other than ShotAreas falls back to the plain shot chart.
    /// </summary>
    protected override DataContracts.Printing.ReportType ReportType =>
        ShotReportType == ShotReportType.ShotAreas ? DataContracts.Printing.ReportType.ShotAreas :
        DataContracts.Printing.ReportType.ShotChart;

    public override string[] TemplatePaths => [ShotChartTemplateName, ShotAreasTemplateName];

    /// <summary>
    /// Until they are set, the bool flags are false and the id arrays are null, and those values
    /// are passed to the helper as they are.
    /// </summary>
    public ShotReportType ShotReportType { get; set; }
    public long[]? Team1PlayerIds { get; set; }
    public long[]? Team2PlayerIds { get; set; }
    public bool Show2Pointers { get; set; }
    public bool Show3Pointers { get; set; }
    public bool ShowMade { get; set; }
    public bool ShowMissed { get; set; }

    /// <summary>
    /// No dependencies beyond those of the base class; the helper is built from the base members on
    /// each call.
    /// </summary>
    public ShotReportGenerator(
        IGameAggregator gameAggregator,
        ScoreService scoreService,
        IGameRulesetProvider gameRulesetProvider,
        IPrintSettingsProvider printSettingsProvider,
        IReportPdfGenerator reportPdfGenerator,
        IRazorLightEngine razorLightEngine)
        : base(
              gameAggregator,
              scoreService,
              gameRulesetProvider,
              printSettingsProvider,
              reportPdfGenerator,
              razorLightEngine)
    {
    }

    /// <summary>
    /// The helper reads Context and IsRtlLanguage at call time, so Context must be in place before
    /// this runs.
    /// </summary>
    protected override string GenerateReportBodyHtml()
    {
        var helper = new ShotReportGeneratorHelper(
            Context.FixtureId,
            GameAggregator,
            ScoreService,
            RazorLightEngine,
            IsRtlLanguage());

        // Only ShotAreas selects the areas template, the same test that ReportType uses, so the
        // template and the report type always match.
        var templateName = ShotReportType == ShotReportType.ShotAreas ? ShotAreasTemplateName : ShotChartTemplateName;

        // Court geometry is fixed to the FIBA court; the team box scores serve only the ALTAVAN chart.
        return helper.GenerateReportBodyHtml(
            shotReportType: ShotReportType,
            templateName: templateName,
            timeRange: Context.TimeRange,
            team1PlayerIds: Team1PlayerIds,
            team2PlayerIds: Team2PlayerIds,
            show2Pointers: Show2Pointers,
            show3Pointers: Show3Pointers,
            showMade: ShowMade,
            showMissed: ShowMissed,
            courtType: DataContracts.CourtTypeDto.FibaDefault,
            team1BoxScore: null,
            team2BoxScore: null);
    }
}
