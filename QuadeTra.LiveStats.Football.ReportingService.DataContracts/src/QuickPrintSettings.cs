using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.ReportingService.DataContracts
{
    /// <summary>
    /// The report that quick print produces, its hot key and its number of copies.
    /// </summary>
    [DataContract]
    public sealed class QuickPrintSettings
    {
        [DataMember(Name = "hotKey")]
        public string HotKey { get; set; }

        [DataMember(Name = "reportType")]
        public ReportType ReportType { get; set; }

        [DataMember(Name = "numberOfCopies")]
        public int NumberOfCopies { get; set; } = 1;
    }
}
