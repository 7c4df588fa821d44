/*
 * Standard box score request: the shared request fields plus optional options, which
 * ViewModelTranslator converts to the service configuration.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
	[DataContract]
	public class StandardBoxScoreReportRequestViewModel : ReportRequestViewModel
	{
		[DataMember(Name = "configuration")] public StandardBoxScoreConfigurationViewModel Configuration { get; set; }
	}
}
