/*
 * Data contracts for a fixture's report and print options: the header and footer images, the
 * default box score type and names format, one PrintSettings used by default and one
 * ReportQuickPrintSettings for the quick-print shortcut. Each member is serialized under the
 * camelCase name in its DataMember attribute, so renaming a C# property leaves the serialized form
 * unchanged, while changing a Name breaks data written under the old one.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing
{
    /// <summary>
    /// Per-fixture print and report settings.
    /// </summary>
    [DataContract]
    public class FixturePrintAndReportSettings
    {
        [DataMember(Name = "reportHeader")]
        public ImageInfo ReportHeader { get; set; }

        [DataMember(Name = "reportFooter")]
        public ImageInfo ReportFooter { get; set; }

        [DataMember(Name = "defaultBoxScoreType")]
        public BoxScoreType DefaultBoxScoreType { get; set; }

        [DataMember(Name = "namesFormat")]
        public NamesFormat NamesFormat { get; set; }

        [DataMember(Name = "defaultPrintSettings")]
        public PrintSettings DefaultPrintSettings { get; set; }

        [DataMember(Name = "quickPrintSettings")]
        public ReportQuickPrintSettings QuickPrintSettings { get; set; }
    }

    [DataContract]
    public class PrintSettings
    {
        [DataMember(Name = "language")]
        public LanguageDto Language { get; set; }

        [DataMember(Name = "printerName")]
        public string PrinterName { get; set; }

        [DataMember(Name = "numberOfCopies")]
        public int NumberOfCopies { get; set; }

        [DataMember(Name = "twoSided")]
        public bool TwoSided { get; set; }

        /// <summary>
        /// Nullable, so an absent resolution is kept apart from an explicit number such as 0.
        /// </summary>
        [DataMember(Name = "resolutionDpi")]
        public int? ResolutionDpi { get; set; }
    }

    /// <summary>
    /// An image stored as base64 text together with its format.
    /// </summary>
    [DataContract]
    public class ImageInfo
    {
        /// <summary>
        /// The image as base64 text; Format sits beside it as a free string, with no fixed set of
        /// values checked here.
        /// </summary>
        [DataMember(Name = "base64")]
        public string Base64 { get; set; }

        [DataMember(Name = "format")]
        public string Format { get; set; }
    }

    [DataContract]
    public class ReportQuickPrintSettings
    {
        [DataMember(Name = "hotKey")]
        public string HotKey { get; set; }

        [DataMember(Name = "reportType")]
        public ReportType ReportType { get; set; }

        [DataMember(Name = "numberOfCopies")]
        public int NumberOfCopies { get; set; }
    }
}
