/*
 * Report defaults exchanged with clients: language, box score type, and name format with a flag
 * for whether it may be changed, plus whether the conference record is included. Every member is
 * required during deserialization.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
	[DataContract]
	public class ReportsSettingsViewModel
	{
		[DataMember(IsRequired = true, Name = "language")] public LanguageDto Language { get; set; }

		[DataMember(IsRequired = true, Name = "boxScoreType")] public BoxScoreType BoxScoreType { get; set; }

		[DataMember(IsRequired = true, Name = "namesFormat")] public NamesFormat NamesFormat { get; set; }
		[DataMember(IsRequired = true, Name = "isAllowedToChangeNamesFormat")] public bool IsAllowedToChangeNamesFormat { get; set; }
		
		[DataMember(IsRequired = true, Name = "includeConferenceRecord")] public bool IncludeConferenceRecord { get; set; }
	}
}
