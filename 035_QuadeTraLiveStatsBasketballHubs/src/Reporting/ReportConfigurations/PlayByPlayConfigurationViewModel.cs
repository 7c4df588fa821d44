/*
 * Eight play-by-play event-type switches, each mapped by ViewModelTranslator to a matching Include
 * flag on the service-side configuration and by Translators to a filter model.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations
{
	[DataContract]
	public class PlayByPlayConfigurationViewModel : ReportConfigurationViewModelBase
	{
		[DataMember(Name = "showMadeFreeThrows")] public bool ShowMadeFreeThrows { get; set; }
		[DataMember(Name = "showMissedFreeThrows")] public bool ShowMissedFreeThrows { get; set; }

		/// <summary>
		/// In the filter model, each field-goal switch sets both the two-pointer and the
		/// three-pointer flag.
		/// </summary>
		[DataMember(Name = "showMadeFieldGoals")] public bool ShowMadeFieldGoals { get; set; }
		[DataMember(Name = "showMissedFieldGoals")] public bool ShowMissedFieldGoals { get; set; }

		[DataMember(Name = "showFouls")] public bool ShowFouls { get; set; }

		[DataMember(Name = "showTurnovers")] public bool ShowTurnovers { get; set; }

		[DataMember(Name = "showTimeouts")] public bool ShowTimeouts { get; set; }

		[DataMember(Name = "showSubstitutions")] public bool ShowSubstitutions { get; set; }
	}
}
