/*
 * Builds the initial print and report settings for a fixture. It starts from the library defaults,
 * then overrides the paper kind, the quick-print report type and the header and footer logos. The
 * values come from the fixture configuration and the default image provider.
 */
using System.Linq;
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using QuadeTra.LiveStats.Reporting;
using ImageInfo = QuadeTra.LiveStats.Football.ReportingService.DataContracts.ImageInfo;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Printing
{
    public class DefaultPrintSettingsFactory
    {
        private readonly IReportingDefaultImageProvider _reportDefaultImageProvider;
        private readonly FixtureConfiguration _fixtureConfiguration;

        public DefaultPrintSettingsFactory(FixtureConfiguration fixtureConfiguration, IReportingDefaultImageProvider reportDefaultImageProvider)
        {
            _fixtureConfiguration = fixtureConfiguration;
            _reportDefaultImageProvider = reportDefaultImageProvider;
        }

        public FixturePrintAndReportSettings Create()
        {
            var settings = FixturePrintAndReportSettings.GetDefaultSettings();

            settings.DefaultPrintSettings.PaperKind = _fixtureConfiguration.DefaultReportPaperKind;
            // Uses the first configured quick-print report; First throws InvalidOperationException
            // if that list is empty.
            settings.QuickPrintSettings.ReportType =  _fixtureConfiguration.QuickPrintReports.First();
            settings.ReportHeader = Translate(_reportDefaultImageProvider.GetHeaderLogo());
            settings.ReportFooter = Translate(_reportDefaultImageProvider.GetFooterLogo());

            return settings;
        }

        /// <summary>
        /// Converts the reporting library's ImageInfo into the data contract type by copying Base64
        /// and Format. A missing logo stays null.
        /// </summary>
        private static ImageInfo Translate(LiveStats.Reporting.ImageInfo image)
        {
            if (image == null)
            {
                return null;
            }

            return new ImageInfo()
            {
                Base64 = image.Base64,
                Format = image.Format
            };
        }

    }
}
