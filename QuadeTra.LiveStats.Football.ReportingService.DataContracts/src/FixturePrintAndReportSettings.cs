using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.ReportingService.DataContracts
{
    /// <summary>
    /// A fixture's print settings, quick print settings and report header and footer images.
    /// </summary>
    [DataContract]
    public sealed class FixturePrintAndReportSettings
    {
        [DataMember(Name = "reportHeader")]
        public ImageInfo ReportHeader { get; set; }

        [DataMember(Name = "reportFooter")]
        public ImageInfo ReportFooter { get; set; }

        [DataMember(Name = "defaultPrintSettings")]
        public PrintSettings DefaultPrintSettings { get; set; }

        [DataMember(Name = "quickPrintSettings")]
        public QuickPrintSettings QuickPrintSettings { get; set; }

        /// <summary>
        /// Settings a new fixture starts with: one copy on A4, quick print of the half-time report.
        /// </summary>
        public static FixturePrintAndReportSettings GetDefaultSettings()
        {
            return new FixturePrintAndReportSettings
            {
                DefaultPrintSettings = new PrintSettings(),
                QuickPrintSettings = new QuickPrintSettings()
            };
        }
    }
}
