/*
 * Builds a PDF report for one fixture. GenerateReport stores the fixture, language and name format
 * on the instance and switches both resource cultures for the duration of the call. It then loads
 * game details, fills the header model and renders header, body and footer HTML, which it hands to
 * an HTML-to-PDF converter. Header and footer come from Razor templates embedded in the assembly,
 * while the body comes from the derived class. ConstructHeaderData must run before
 * GenerateReportHeaderHtml, which writes the logo into ReportHeaderData.
 */
using System;
using System.Globalization;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using NReco.PdfGenerator;
using RazorEngine.Templating;
using System.IO;
using System.Reflection;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ReportFooter;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ReportHeader;
using QuadeTra.LiveStats.DataContracts;
using Engine = RazorEngine.Engine;
using LocalizedReportingServiceResources = QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Properties.Resources;
using LocalizedPlayByPlayResources = QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties.Resources;
using ScoreModel = QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models.Score;
using ScoreWithPeriod = QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models.ScoreWithPeriod;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;
using LanguageDto = QuadeTra.LiveStats.DataContracts.LanguageDto;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService
{
    /// <summary>
    /// Derived classes supply the body HTML, report type and template list; this base class
    /// supplies the header, the footer and the PDF assembly.
    /// </summary>
    abstract class ReportGeneratorBase
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<ReportGeneratorBase>();

        protected ScoreReadModelAggregator ScoreAggregator { get; }
        protected GameDetailsReadModelAggregator GameDetailsAggregator { get; }
        /// <summary>
        /// FixtureId, Language, NamesFormat, GameDetails and ReportHeaderData are set during
        /// GenerateReport and reset in its finally block, so outside a call they are null or Local.
        /// </summary>
        protected string FixtureId { get; private set; }
        protected LanguageDto? Language { get; private set; }
        protected NamesFormat NamesFormat { get; private set; }
        
        protected GameDetailsValue GameDetails { get; private set; }
        protected ReportHeaderModel ReportHeaderData { get; private set; }
        /// <summary>
        /// Copied into the header model by ConstructHeaderData; it starts as true and is not reset
        /// after a report.
        /// </summary>
        public bool ShowCommissioner 
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike ShowCommissioner, this is reset to null after every GenerateReport call, so a
        /// caller must set it again before each report.
        /// </summary>
        public MatchTimeRange TimeRange { get; set; } = null;

        private readonly IPrintManager printManager;
        private readonly IPdfGeneratorToolProvider pdfGeneratorToolProvider;

        private const string ReportHeaderTemplateName = "ReportHeader.ReportHeaderTemplate.cshtml";
        private const string ReportFooterTemplateName = "ReportFooter.ReportFooterTemplate.cshtml";

        /// <summary>
        /// Teamplate used to generate report header that contains scoring per interval.
        /// </summary>
        private const string ScoreByIntervalTemlpateName = "ReportHeader.IntervalScoringTemplate.cshtml";

        protected ReportGeneratorBase(GameDetailsReadModelAggregator gameDetailsAggregator,
            ScoreReadModelAggregator scoreAggregator,
            IPrintManager printManager,
            IPdfGeneratorToolProvider pdfGeneratorToolProvider)
        {
            this.printManager = printManager;
            this.pdfGeneratorToolProvider = pdfGeneratorToolProvider;

            ScoreAggregator = scoreAggregator;
            GameDetailsAggregator = gameDetailsAggregator;
            // Local is also the value NamesFormat returns to after every report.
            NamesFormat = NamesFormat.Local;
            ShowCommissioner = true;
        }

        #region Resources

        /// <summary>
        /// Sets report resource culture to language specified and restores back on dispose.
        /// </summary>
        private class LocalizedResources : IDisposable
        {
            /// <summary>
            /// Cultures captured before the switch, so Dispose can put back whatever was set before
            /// this report.
            /// </summary>
            private readonly System.Globalization.CultureInfo playByPlayResourceCulture;
            private readonly System.Globalization.CultureInfo reportingServiceResourceCulture;
            public LocalizedResources(LanguageDto language)
            {
                var cultureName = language.ToDotNetCultureName();

                playByPlayResourceCulture = LocalizedPlayByPlayResources.Culture;
                reportingServiceResourceCulture = LocalizedReportingServiceResources.Culture;

                // A null or empty culture name falls back to the invariant culture instead of
                // being passed to the CultureInfo constructor.
                var culture = string.IsNullOrEmpty(cultureName) ?
                    CultureInfo.InvariantCulture :
                    new CultureInfo(cultureName);

                // Both resource classes get the same culture, so play-by-play text and report text
                // come out in one language.
                LocalizedPlayByPlayResources.Culture = culture;
                LocalizedReportingServiceResources.Culture = culture;
            }

            public void Dispose()
            {
                LocalizedPlayByPlayResources.Culture = playByPlayResourceCulture;
                LocalizedReportingServiceResources.Culture = reportingServiceResourceCulture;
            }
        }
        #endregion

        /// <summary>
        /// Called after the header is built, so overrides can read GameDetails, ReportHeaderData,
        /// FixtureId and Language.
        /// </summary>
        protected abstract string GenerateReportBodyHtml();
        
        protected abstract ReportType ReportType { get; }

        /// <summary>
        /// Template keys a subclass uses; DefaultTemplatePaths lists the three that this base class
        /// renders.
        /// </summary>
        public abstract string[] TemplatePaths { get; }

        protected virtual string GenerateReportHeaderHtml()
        {
            string templateText;
            templateText = GetReportTemplate(ReportHeaderTemplateName);
            
            // If there are no print settings or no header image, LogoImage is left null instead of
            // throwing.
            ReportHeaderData.LogoImage = printManager.GetPrintSettings(FixtureId)?.ReportHeader?.Base64;

            // The template key also serves as the Razor cache name, so a template is compiled once
            // and then reused by that name.
            var htmlHeader = Engine.Razor.RunCompile(templateText, ReportHeaderTemplateName, null, ReportHeaderData);

            templateText = GetReportTemplate(ScoreByIntervalTemlpateName);
            var scoresByInterval = ScoreAggregator.GetScoresByInterval(FixtureId);

            // Half the period length in whole minutes: the cast truncates before the integer
            // division, so 10 minutes gives 5 and 9.5 minutes gives 9 / 2 = 4.
            int periodLengthMinutes = (int)GameDetails.GameRules.PeriodLength.TotalMinutes / 2;
            var model = new IntervalScoringModel(ReportHeaderData.Team1Code, ReportHeaderData.Team2Code, periodLengthMinutes, scoresByInterval);
            // Text direction follows the report language, the same as in the header data.
            model.IsRtl = IsRtlLanguage();
            var htmlIntervalScores = Engine.Razor.RunCompile(templateText, ScoreByIntervalTemlpateName, null, model);

            // When the interval template renders nothing, only the main header is returned.
            if (string.IsNullOrEmpty(htmlIntervalScores))
                return htmlHeader;

            return htmlHeader + htmlIntervalScores;
        }

        protected virtual string GenerateReportFooterHtml()
        {
            // This is null when the fixture has no print settings or no footer image; the model
            // then carries a null image.
            var base64Encoded = printManager.GetPrintSettings(FixtureId)?.ReportFooter?.Base64;

            var templateText = GetReportTemplate(ReportFooterTemplateName);
            var model = new ReportFooterModel { ImageBase64 = base64Encoded };
            var generatedContent = Engine.Razor.RunCompile(templateText, ReportFooterTemplateName, null, model);
            return generatedContent;
        }
        
        /// <summary>
        /// Default is true, portrait orientation. IF specified value is false, landscape orientation will be changed for the report.
        /// </summary>
        protected virtual bool ReportPageOrientationPortrait => true;

        /// <summary>
        /// The steps run in a fixed order: game details and header data must exist before the
        /// header template runs, and the body is rendered afterwards so it reads the same state.
        /// </summary>
        public Report GenerateReport(string fixtureId, LanguageDto language, NamesFormat nameFormat)
        {
            try
            {
                FixtureId = fixtureId;
                Language = language;
                NamesFormat = nameFormat;

                // The using block restores the resource cultures even if rendering or PDF
                // conversion throws.
                using (new LocalizedResources(language))
                {
                    // The report title is read after the culture switch, so it is in the requested
                    // language.
                    var reportName = ReportType.Text();
                    GameDetails = GameDetailsAggregator.GetGameDetails(fixtureId);
                    // DateTime.Now is the server's local time and becomes the generation date
                    // shown in the header.
                    ConstructHeaderData(reportName, DateTime.Now);
                    var htmlHeader = GenerateReportHeaderHtml();
                    var htmlContent = GenerateReportBodyHtml();
                    var htmlFooter = GenerateReportFooterHtml();
                    // The converter takes the executable name and its folder separately, so the
                    // full tool path is split.
                    var wkHtmlToPdfPath = pdfGeneratorToolProvider.GetPdfGeneratorToolPath();
                    var pdfCreator = new HtmlToPdfConverter
                    {
                        WkHtmlToPdfExeName = Path.GetFileName(wkHtmlToPdfPath),
                        PdfToolPath = Path.GetDirectoryName(wkHtmlToPdfPath),
                        //default arguments
                        CustomWkHtmlArgs = "--print-media-type --load-media-error-handling ignore"
                    };

                    // Subclasses get landscape pages by overriding ReportPageOrientationPortrait
                    // to false.
                    pdfCreator.Orientation = ReportPageOrientationPortrait ? PageOrientation.Portrait : PageOrientation.Landscape;
                    // Header and footer HTML are given to the converter as page header and footer,
                    // not as part of the body.
                    pdfCreator.PageHeaderHtml = htmlHeader;
                    pdfCreator.PageFooterHtml = htmlFooter;

                    //Enter valid license key so generated pdf will not contain trial page that page numbers will not match
                    pdfCreator.License.SetLicenseKey(
                        "YOUR_LICENSE_OWNER",
                        "YOUR_LICENSE_KEY");
                    
                    byte[] pdfBytes = pdfCreator.GeneratePdf(htmlContent);

                    // FormatReportName reads ReportHeaderData, which is still set here because the
                    // finally block runs only after the return value is computed.
                    return new Report(ReportType, FormatReportName(), pdfBytes);
                }
            }
            catch (Exception ex)
            {
                // Logs the failure with the report type, then rethrows so the caller still gets
                // the original exception.
                Logger.Error(ex, "Error generating report: {0}", ReportType);
                throw;
            }
            finally
            {
                // Clears the per-call state after both success and failure, so the same instance
                // can produce a report for another fixture.
                FixtureId = null;
                ReportHeaderData = null;
                GameDetails = null;
                Language = null;
                TimeRange = null;
                NamesFormat = NamesFormat.Local;
            }
        }

        /// <summary>
        /// A new array is built on each access, so a caller who changes it does not affect later
        /// callers.
        /// </summary>
        public static string[] DefaultTemplatePaths => new[]
        {
            ReportHeaderTemplateName,
            ReportFooterTemplateName,
            ScoreByIntervalTemlpateName,
        };

        private void ConstructHeaderData(string reportName, DateTime reportGenerationDate)
        {
            ReportHeaderData =
                GameDetailsAggregator.ConstructReportHeader(FixtureId, reportName, reportGenerationDate, NamesFormat);

            ReportHeaderData.IsRtl = IsRtlLanguage();

            // Period scores come from GetScoresByPeriod with null as its second argument, while
            // the header totals come separately from GetCurrentScore.
            var finalScore = ScoreAggregator.GetScoresByPeriod(FixtureId, null);
            ReportHeaderData.SetPeriodScores(finalScore);
            
            ScoreModel currentScore = ScoreAggregator.GetCurrentScore(FixtureId);
            ReportHeaderData.Team1Score = currentScore.Team1Score;
            ReportHeaderData.Team2Score = currentScore.Team2Score;
            ReportHeaderData.ShowCommissioner = ShowCommissioner;
        }

        private string FormatReportName()
        {
            // For example, type name "Box Score", codes ABC and XYZ and a game on 5 March give
            // "Box Score ABC vs XYZ 05 March"; the month name follows the thread's current
            // culture, not the resource culture.
            return $"{ReportHeaderData.ReportTypeName} {ReportHeaderData.Team1Code} vs {ReportHeaderData.Team2Code} {ReportHeaderData.GameDate:dd MMMM}";
        }

        public static string GetReportTemplate(string key)
        {
            // Resource names are the namespace of ReportsManager, a dot, then the key, in which
            // dots stand for subfolders such as ReportHeader.
            var name = $"{typeof(ReportsManager).Namespace}.{key}";
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
            {
                // A missing template fails at once, naming the full resource name it looked for.
                if (stream == null)
                    throw new InvalidOperationException($"Unable to find '{name}' as an embedded resource");

                using (var streamReader = new StreamReader(stream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }
        

        /// <summary>
        /// Only Arabic counts as right-to-left; a null Language gives false.
        /// </summary>
        protected bool IsRtlLanguage() => Language == LanguageDto.Arabic;
    }
}
