/*
 * Generates the scoresheet report from Razor templates: a custom header, a body and an empty
 * footer. ConstructHeaderData builds a ReportHeaderModel from aggregated game details.
 * GenerateReportHeaderHtml, however, renders its own ScoresheetHeaderModel from ScoresheetService
 * header data, print settings and the font provider. The body model also comes from
 * ScoresheetService. Signatures reach it only when Context is a ScoresheetReportContext. When
 * Context carries a time zone, it replaces the derived one in both the header data and the body
 * model.
 */
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Reporting;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.ReportHeader;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet;
using RazorLight;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using System;
using QuadeTra.LiveStats.Basketball.ReportingService.Properties;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.Scoresheet;
/// <summary>
/// Adds signatures to the base context. They default to an empty array, so a context built without
/// them still supplies a non-null value.
/// </summary>
public sealed record ScoresheetReportContext : ReportContext
{
    public LiveStats.Basketball.ReportingService.Scoresheet.Models.Signature[] Signatures { get; init; } = [];
}

/// <summary>
/// Represents a generator for creating Scoresheet reports.
/// </summary>
internal sealed class ScoresheetReportGenerator : FibaReportGeneratorBase
{
    /// <summary>
    /// The header template is rendered by name in GenerateReportHeaderHtml, while TemplatePaths
    /// lists only the body template.
    /// </summary>
    private const string ReportHeaderTemplateName = "FibaReports.ReportHeader.ScoresheetHeaderTemplate.cshtml";
    private const string ScoresheetTemplateName = "FibaReports.Scoresheet.ScoresheetTemplate.cshtml";

    private readonly QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.ScoresheetService _scoresheetService;
    private readonly IReportFontsProvider _reportFontsProvider;

    protected override DataContracts.Printing.ReportType ReportType => DataContracts.Printing.ReportType.ScoreSheet;

    public override string[] TemplatePaths => [ScoresheetTemplateName];


    /// <summary>
    /// Initializes a new instance of the <see cref="ScoresheetReportGenerator"/> class.
    /// </summary>
    /// <param name="gameAggregator">The game aggregator.</param>
    /// <param name="scoreService">The score service.</param>
    /// <param name="gameRulesetProvider">The game ruleset provider.</param>
    /// <param name="printSettingsProvider">The printing settings provider.</param>
    /// <param name="reportPdfGenerator">The report PDF generator.</param>
    /// <param name="razorLightEngine">The RazorLight engine.</param>
    /// <param name="scoresheetService">The scoresheet service.</param>
    /// <param name="reportFontsProvider">The report fonts provider.</param>
    public ScoresheetReportGenerator(
        IGameAggregator gameAggregator,
        ScoreService scoreService,
        IGameRulesetProvider gameRulesetProvider,
        IPrintSettingsProvider printSettingsProvider,
        IReportPdfGenerator reportPdfGenerator,
        IRazorLightEngine razorLightEngine,
        ScoresheetService scoresheetService,
        IReportFontsProvider reportFontsProvider)
        : base(
              gameAggregator,
              scoreService,
              gameRulesetProvider,
              printSettingsProvider,
              reportPdfGenerator,
              razorLightEngine)
    {
        _scoresheetService = scoresheetService;
        _reportFontsProvider = reportFontsProvider;
    }

    /// <summary>
    /// The empty string means this report produces no footer markup.
    /// </summary>
    protected override string GenerateReportFooterHtml(DataContracts.Printing.ReportType reportType)
    {
        return string.Empty;
    }

    /// <summary>
    /// The game details are built with the context's names format and time range. A TimeZone on the
    /// context overrides the one derived from the game's offset; when it is null, the derived zone
    /// is kept.
    /// </summary>
    protected override void ConstructHeaderData(string reportName, DateTime reportGenerationDate)
    {
        var gameDetails = GameAggregator.GetAggregatedValue(Context.FixtureId)
            .ToGameDetailsModel(reportName, reportGenerationDate, Context.NamesFormat, Context.TimeRange);

        ReportHeaderData = new ReportHeaderModel(gameDetails) { IsRtl = IsRtlLanguage() };

        if (Context.TimeZone != null)
        {
            ReportHeaderData.TimeZone = Context.TimeZone;
        }
    }

    /// <summary>
    /// Only the watermark flag is taken from the scoresheet header data. The logo is null when the
    /// print settings or their header are missing, because of the null-conditional chain.
    /// </summary>
    protected override string GenerateReportHeaderHtml(DataContracts.Printing.ReportType reportType)
    {
        var scoresheetContext = new LiveStats.Basketball.ReportingService.Scoresheet.ScoresheetContext
        {
            FixtureId = Context.FixtureId,
            NamesFormat = Context.NamesFormat,
        };
        var scoreheetHeaderData = _scoresheetService.GetScoresheetHeaderData(scoresheetContext);
        var headerModel = new ReportHeader.ScoresheetHeaderModel
        {
            LogoImage = PrintSettingsProvider.GetPrintSettings(Context.FixtureId)?.ReportHeader?.Base64,
            IncludeUnofficialResultsWatermark = scoreheetHeaderData.IncludeUnofficialResultsWatermark,
            FontBase64 = _reportFontsProvider.GetFontBase64()
        };

        // Compile the template with RazorLight engine and return the HTML string.
        // The '.GetAwaiter().GetResult()' syntax ensures that this task is completed
        // synchronously.
        return RazorLightEngine
            .CompileRenderAsync(ReportHeaderTemplateName, headerModel)
            .GetAwaiter()
            .GetResult();
    }

    /// <summary>
    /// Each call rebuilds the scoresheet context and model from the current Context.
    /// </summary>
    protected override string GenerateReportBodyHtml()
    {
        var scoresheetContext = new LiveStats.Basketball.ReportingService.Scoresheet.ScoresheetContext
        {
            FixtureId = Context.FixtureId,
            NamesFormat = Context.NamesFormat,
        };
        // Signatures are copied only from a ScoresheetReportContext. For any other context,
        // scoresheetContext.Signatures is left unset.
        if (Context is ScoresheetReportContext ssContext)
        {
            scoresheetContext.Signatures = ssContext.Signatures;
        }

        var scoresheetModel = _scoresheetService.GetScoresheetModel(scoresheetContext);
        // This time zone override matches the one in ConstructHeaderData, so the header and the
        // body show the same local times.
        if (Context.TimeZone != null)
        {
            scoresheetModel.TimeZone = Context.TimeZone;
        }

        // The font is set after the model is fetched, from the same provider the header uses.
        scoresheetModel.FontBase64 = _reportFontsProvider.GetFontBase64();

        // Compile the template with RazorLight engine and return the HTML string.
        // The '.GetAwaiter().GetResult()' syntax ensures that this task is completed
        // synchronously.
        return RazorLightEngine
            .CompileRenderAsync(ScoresheetTemplateName, scoresheetModel)
            .GetAwaiter()
            .GetResult();
    }
}
