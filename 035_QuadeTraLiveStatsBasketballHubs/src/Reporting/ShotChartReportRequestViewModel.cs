/*
 * Shot chart request: the shared request fields plus optional shot options, which
 * ViewModelTranslator turns into a ShotReportConfiguration.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
	[DataContract]
	public class ShotChartReportRequestViewModel : ReportRequestViewModel
	{
		[DataMember(Name = "configuration")] public ShotReportConfigurationViewModel Configuration { get; set; }
	}
}
