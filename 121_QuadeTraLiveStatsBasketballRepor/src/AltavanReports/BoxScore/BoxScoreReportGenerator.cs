/*
 * Renders the box-score report as HTML in one of two layouts, chosen by IsSimpleStyle.
 * ConstructHeaderData builds the header model from the aggregated game details and the latest
 * known game time. The header and body are then rendered with RazorLight templates, and the body's
 * model comes from AltavanBoxScoreDataProvider. The simple layout drops the print-settings logo
 * and returns an empty footer, while the full layout uses the logo and the base footer. Context,
 * the injected services and ReportHeaderData come from the base class.
 */
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports;
using QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.ReportHeader;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Reporting;
using RazorLight;
using RazorLightReport = QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.BoxScore
{
    internal sealed class BoxScoreReportGenerator : RazorLightReport.AltavanReportGeneratorBase
    {
        private const string BoxScoreTemplatePath = "AltavanReports.BoxScore.BoxScoreTemplate.cshtml";
        private const string SimpleBoxScoreTemplatePath = "AltavanReports.BoxScore.SimpleBoxScoreTemplate.cshtml";

        public bool IsSimpleStyle = false;
        public bool? IncludeConferenceRecord { get; set; }
        private readonly BoxScoreService _boxScoreAggregator;

        public BoxScoreType BoxScoreType { get; set; }

        /// <summary>
        /// The report type is derived from BoxScoreType by an explicit conversion, so it follows
        /// whatever BoxScoreType holds when the type is read.
        /// </summary>
        protected override ReportType ReportType => (ReportType)BoxScoreType;
        /// <summary>
        /// Both templates are listed whatever the style is; the body method picks one of them on
        /// each call.
        /// </summary>
        public override string[] TemplatePaths { get => new[] { BoxScoreTemplatePath, SimpleBoxScoreTemplatePath }; }
        public override bool ReportPageOrientationPortrait => true;

        public BoxScoreReportGenerator(IGameAggregator gameAggregator,
            ScoreService scoreService,
            BoxScoreService boxScoreAggregator,
            IGameRulesetProvider gameRulesetProvider,
            IPrintSettingsProvider printSettingsProvider,
            IReportPdfGenerator reportPdfGenerator,
            IRazorLightEngine razorLightEngine,
            bool isSimpleStyle = false) : base(gameAggregator, scoreService, gameRulesetProvider, printSettingsProvider, reportPdfGenerator, razorLightEngine)
        {
            _boxScoreAggregator = boxScoreAggregator;
            IsSimpleStyle = isSimpleStyle;
        }

        protected override string GenerateReportHeaderHtml(ReportType reportType)
        {
            // Only the full layout carries a logo, and missing print settings or a missing report
            // header leave LogoImage null instead of failing.
            if (!IsSimpleStyle)
            {
                var printSettings = PrintSettingsProvider.GetPrintSettings(Context.FixtureId);
                ReportHeaderData.LogoImage = printSettings?.ReportHeader?.Base64;
            }

            // ReportHeaderData must already have been assigned by ConstructHeaderData, because
            // this method only renders it.
            return RazorLightEngine.CompileRenderAsync(ReportHeaderTemplateName, ReportHeaderData).Result;
        }

        protected override string GenerateReportFooterHtml(ReportType reportType)
        {
            if (IsSimpleStyle)
            {
                return string.Empty;
            }

            return base.GenerateReportFooterHtml(reportType);
        }

        protected override void ConstructHeaderData(string reportName, DateTime reportGenerationDate)
        {
            ReportHeaderData = new ReportHeaderModel(GameAggregator.GetAggregatedValue(Context.FixtureId)
                    .ToGameDetailsModel(reportName, reportGenerationDate, Context.NamesFormat, Context.TimeRange), IsSimpleStyle)
            { IsRtl = IsRtlLanguage() };
            ReportHeaderData.SetLatestKnownGameTime(ScoreService.GetLatestKnownGameTime(Context.FixtureId));
            // When the context has no time zone, the header keeps the time zone that
            // ReportHeaderModel starts with.
            if (Context.TimeZone != null)
            {
                ReportHeaderData.TimeZone = Context.TimeZone;
            }
        }

        protected override string GenerateReportBodyHtml()
        {
            // A new data provider is made on each call; it shares this generator's services and
            // holds no state of its own.
            var dataProvider = new AltavanBoxScoreDataProvider(GameAggregator, ScoreService, _boxScoreAggregator);
            BoxScoreReportModel reportModel = dataProvider.GetReportData(Context.FixtureId, Context.TimeRange, Context.NamesFormat);

            if (IsSimpleStyle)
            {
                return RazorLightEngine
                    .CompileRenderAsync(SimpleBoxScoreTemplatePath, reportModel)
                    .GetAwaiter()
                    .GetResult();
            }

            return RazorLightEngine
                    .CompileRenderAsync(BoxScoreTemplatePath, reportModel)
                    .GetAwaiter()
                    .GetResult();
        }
    }
}
