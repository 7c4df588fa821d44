/*
 * Holds the same settings as FixturePrintAndReportSettings without the header and footer images,
 * plus a flag for including the conference record.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Printing
{
    [DataContract]
    public class PrintSettingsData
    {
        /// <summary>
        /// Keys here are PascalCase while the other settings classes use camelCase, so their
        /// serialized forms are not interchangeable.
        /// </summary>
        [DataMember(Name = "DefaultBoxScoreType")]
        public BoxScoreType DefaultBoxScoreType { get; set; }

        [DataMember(Name = "NamesFormat")]
        public NamesFormat NamesFormat { get; set; }

        [DataMember(Name = "DefaultPrintSettings")]
        public PrintSettings DefaultPrintSettings { get; set; }

        [DataMember(Name = "QuickPrintSettings")]
        public ReportQuickPrintSettings QuickPrintSettings { get; set; }

        [DataMember(Name = "IncludeConferenceRecord")]
        public bool IncludeConferenceRecord { get; set; }
    }
}
