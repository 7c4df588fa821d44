/*
 * Concrete report configuration with no options, for reports that need none.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations
{
	[DataContract]
	public class DefaultReportConfigurationViewModel : ReportConfigurationViewModelBase
	{
	}
}
