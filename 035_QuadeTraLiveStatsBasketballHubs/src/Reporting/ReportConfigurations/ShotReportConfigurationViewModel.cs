/*
 * Shot chart options: player ids per team plus shot type and outcome switches, all marked required
 * when deserialized.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations
{
	[DataContract]
	public class ShotReportConfigurationViewModel : ReportConfigurationViewModelBase
	{
		[DataMember(Name = "team1PlayerIds", IsRequired = true)] public long[] Team1PlayerIds { get; set; }

		[DataMember(Name = "team2PlayerIds", IsRequired = true)] public long[] Team2PlayerIds { get; set; }

		[DataMember(Name = "show2Pointers", IsRequired = true)] public bool Show2Pointers { get; set; }
		[DataMember(Name = "show3Pointers", IsRequired = true)] public bool Show3Pointers { get; set; }

		/// <summary>
		/// The serialized names use the field-goal wording while the properties are ShowMade and
		/// ShowMissed; clients must send the serialized names.
		/// </summary>
		[DataMember(Name = "showMadeFieldGoals", IsRequired = true)] public bool ShowMade { get; set; }
		[DataMember(Name = "showMissedFieldGoals", IsRequired = true)] public bool ShowMissed { get; set; }
	}
}
