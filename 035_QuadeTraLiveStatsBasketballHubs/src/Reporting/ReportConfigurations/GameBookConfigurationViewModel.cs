/*
 * Game book options: extra report types listed alongside a nested play-by-play configuration,
 * serialized under camel-case names.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations
{
	[DataContract]
	public class GameBookConfigurationViewModel : ReportConfigurationViewModelBase
	{
		[DataMember(Name = "additionalReportTypes")] public ReportType[] AdditionalReportTypes { get; set; }

		/// <summary>
		/// Converted by ViewModelTranslator, where a null value becomes a default-built
		/// configuration.
		/// </summary>
		[DataMember(Name = "configuration")] public PlayByPlayConfigurationViewModel Configuration { get; set; }
	}
}
