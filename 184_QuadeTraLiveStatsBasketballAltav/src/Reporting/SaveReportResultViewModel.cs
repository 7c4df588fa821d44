/*
 * Carries the path of a saved report file, and the member is optional.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Reporting
{
    using System.Runtime.Serialization;

    [DataContract]
    public class SaveReportResultViewModel
    {
        [DataMember(Name = "reportFilePath")]
        public string ReportFilePath { get; set; }
    }
}
