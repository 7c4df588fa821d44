/*
 * Groups a fixture's report settings: header and footer images, default box score type, names
 * format, default print settings and quick print settings, all under camelCase keys. Reference
 * members keep their null default when their key is absent from the input.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Printing
{
    [DataContract]
    public sealed class FixturePrintAndReportSettings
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
}
