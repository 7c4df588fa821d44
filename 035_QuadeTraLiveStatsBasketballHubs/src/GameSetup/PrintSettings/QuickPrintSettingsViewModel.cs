/*
 * A required hot key paired with the report type that quick print produces for it, filled in from
 * the fixture's quick-print settings.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.PrintSettings
{
    [DataContract]
    public sealed class QuickPrintSettingsViewModel
    {
        [DataMember(IsRequired = true, Name = "hotKey")]
        public string HotKey { get; set; }
        [DataMember(IsRequired = true, Name = "reportType")]
        public ReportType ReportType { get; set; }
    }
}
