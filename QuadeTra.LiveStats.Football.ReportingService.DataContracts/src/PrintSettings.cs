/*
 * A fixture's printer, language, copies, duplex, resolution and paper settings.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Football.ReportingService.DataContracts
{
    /// <summary>
    /// The printer and paper a fixture's reports are printed with.
    /// </summary>
    [DataContract]
    public sealed class PrintSettings
    {
        /// <summary>
        /// Nullable, so a fixture can have no print language set.
        /// </summary>
        [DataMember(Name = "language")]
        public LanguageDto? Language { get; set; }

        [DataMember(Name = "printerName")]
        public string PrinterName { get; set; }

        /// <summary>
        /// A new instance starts with one copy and A4 paper.
        /// </summary>
        [DataMember(Name = "numberOfCopies")]
        public int NumberOfCopies { get; set; } = 1;

        [DataMember(Name = "twoSided")]
        public bool TwoSided { get; set; }

        /// <summary>
        /// Null leaves the resolution unset.
        /// </summary>
        [DataMember(Name = "resolutionDpi")]
        public int? ResolutionDpi { get; set; }

        [DataMember(Name = "paperKind")]
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
    }
}
