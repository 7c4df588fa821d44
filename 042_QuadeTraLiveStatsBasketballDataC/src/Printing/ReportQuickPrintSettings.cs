/*
 * Binds a hot key string to a report type for quick printing.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Printing
{
    [DataContract]
    public class ReportQuickPrintSettings
    {
        [DataMember(Name = "hotKey")]
        public string HotKey { get; set; }

        [DataMember(Name = "reportType")]
        public ReportType ReportType { get; set; }

        /// <summary>
        /// Still a data member, so the numberOfCopies key continues to be read and written.
        /// </summary>
        [DataMember(Name = "numberOfCopies")]
        [System.Obsolete("No longer used since version 7.31")]
        public int NumberOfCopies { get; set; }
    }
}
