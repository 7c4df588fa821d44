/*
 * Options for the FIBA box score; its only switch is whether efficiency is shown.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations
{
	public class FibaBoxScoreConfigurationViewModel : ReportConfigurationViewModelBase
	{
		[DataMember(Name = "showEfficiency")] public bool ShowEfficiency { get; set; }
	}
}
