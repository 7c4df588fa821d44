/*
 * Result of saving a report, giving the path of the written file.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
	[DataContract]
	public class SaveReportResultViewModel
	{
		[DataMember(Name = "reportFilePath")] public string ReportFilePath { get; set; }
	}
}
