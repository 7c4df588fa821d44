/*
 * Standard box score options, holding a single switch for showing two-point percentage.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations
{
	[DataContract]
	public class StandardBoxScoreConfigurationViewModel : ReportConfigurationViewModelBase
	{
		[DataMember(Name = "show2PointPercentage")] public bool Show2PointPercentage { get; set; }
	}
}
