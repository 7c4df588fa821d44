/*
 * Shared base for the FIBA report generators. It builds the page header model from the aggregated
 * game and the score service, then renders the header and footer through RazorLight templates,
 * with images taken from the fixture's print settings. ConstructHeaderData has to run before
 * GenerateReportHeaderHtml and FormatReportName, because both read ReportHeaderData and only
 * ConstructHeaderData assigns it. Subclasses supply the report body and their own template paths.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.ReportHeader;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportFooter;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Reporting;
using RazorLight;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports;

/// <summary>
/// The FIBA reports' page header (game details, officials, score by period and by interval) and
/// footer (the footer image from the print settings), around each report's own body.
/// </summary>
internal abstract class FibaReportGeneratorBase : ReportGeneratorBase
{
    /// <summary>
    /// Template keys resolved by the RazorLight engine. DefaultTemplatePaths also returns both of
    /// them, so renaming one means changing both places.
    /// </summary>
    protected const string ReportHeaderTemplateName = "FibaReports.ReportHeader.ReportHeaderTemplate.cshtml";

    protected const string ReportFooterTemplateName = "ReportFooter.ReportFooterTemplate.cshtml";

    protected ReportHeaderModel ReportHeaderData { get; set; }

    /// <summary>
    /// Defaults to true. ConstructHeaderData copies the value into the header model, so changing it
    /// afterwards does not alter a header that is already built.
    /// </summary>
    public bool ShowCommissionerAndTechnicalDelegate { get; set; } = true;

    public bool ShowGameId { get; set; }

    protected FibaReportGeneratorBase(
        IGameAggregator gameAggregator,
        ScoreService scoreService,
        IGameRulesetProvider gameRulesetProvider,
        IPrintSettingsProvider printSettingsProvider,
        IReportPdfGenerator reportPdfGenerator,
        IRazorLightEngine razorLightEngine)
        : base(gameAggregator, scoreService, gameRulesetProvider, printSettingsProvider, reportPdfGenerator, razorLightEngine)
    {
    }

    protected override void ConstructHeaderData(string reportName, DateTime reportGenerationDate)
    {
        var game = GameAggregator.GetAggregatedValue(Context.FixtureId);
        // The details model is built from the aggregated game with the report name, generation
        // date, names format and time range. With no game rules the interval is 0 minutes, and an
        // odd period length truncates: 9 minutes gives 4.
        ReportHeaderData = new ReportHeaderModel(game.ToGameDetailsModel(reportName, reportGenerationDate, Context.NamesFormat, Context.TimeRange))
        {
            IsRtl = IsRtlLanguage(),
            ShowCommissionerAndTechnicalDelegate = ShowCommissionerAndTechnicalDelegate,
            ShowGameId = ShowGameId,
            IntervalScoring = ScoreService.GetScoresByInterval(Context.FixtureId),
            // Intervals are half a period long, e.g. 5 minutes in a 10-minute period.
            IntervalInMinutes = (int)(game.GameSetup.GameRules?.PeriodLength.TotalMinutes ?? 0) / 2
        };
        // Period scores are fetched for the context's time range; the totals just below come from
        // the current score.
        ReportHeaderData.SetPeriodScores(ScoreService.GetScoresByPeriod(Context.FixtureId, Context.TimeRange));

        var score = ScoreService.GetCurrentScore(Context.FixtureId);
        ReportHeaderData.Team1Score = score.Team1Score;
        ReportHeaderData.Team2Score = score.Team2Score;

        // The header's time zone is overwritten only when the context carries one; otherwise the
        // model keeps the value it got when it was constructed.
        if (Context.TimeZone != null)
        {
            ReportHeaderData.TimeZone = Context.TimeZone;
        }
    }

    protected override string GenerateReportHeaderHtml(ReportType reportType)
    {
        // The logo is read on every render. Missing print settings or a missing header image leave
        // LogoImage null.
        ReportHeaderData.LogoImage = PrintSettingsProvider.GetPrintSettings(Context.FixtureId)?.ReportHeader?.Base64;
        // Blocks on the async render so the override stays synchronous. GetResult rethrows a
        // failure directly instead of wrapping it in an AggregateException.
        return RazorLightEngine.CompileRenderAsync(ReportHeaderTemplateName, ReportHeaderData).GetAwaiter().GetResult();
    }

    protected override string GenerateReportFooterHtml(ReportType reportType)
    {
        var model = new ReportFooterModel { ImageBase64 = PrintSettingsProvider.GetPrintSettings(Context.FixtureId)?.ReportFooter?.Base64 };
        return RazorLightEngine.CompileRenderAsync(ReportFooterTemplateName, model).GetAwaiter().GetResult();
    }

    /// <summary>For example "Box Score ABC vs XYZ 05 March".</summary>
    protected override string FormatReportName() =>
        $"{ReportHeaderData.ReportTypeName} {ReportHeaderData.Team1Code} vs {ReportHeaderData.Team2Code} {ReportHeaderData.GameDate:dd MMMM}";

    public override string[] DefaultTemplatePaths => [ReportHeaderTemplateName, ReportFooterTemplateName];
}
