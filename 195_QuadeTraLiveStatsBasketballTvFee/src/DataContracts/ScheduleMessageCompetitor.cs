/*
 * Carries one team's entry within a scheduled match. Each member is serialized under the camelCase
 * key in its DataMember attribute. The constructor leaves no string member null and sets
 * CompletionStatus to Unspecified. ScheduleMessageMatch.Clone calls Clone on each competitor, so a
 * copied match gets its own competitor objects.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
	[DataContract]
	public class ScheduleMessageCompetitor
	{
		[DataMember(Name = "teamId")]
		public int TeamId { get; set; }
		
		[DataMember(Name = "scoreString")]
		public string ScoreString { get; set; }
		
		[DataMember(Name = "scoreSecondaryString")]
		public string ScoreSecondaryString { get; set; }
		
		[DataMember(Name = "isHomeCompetitor")]
		public int IsHomeCompetitor { get; set; }
		
		[DataMember(Name = "completionStatus")]
		public CompletionStatus CompletionStatus { get; set; }
		
		[DataMember(Name = "resultPlacing")]
		public int ResultPlacing { get; set; }
		
		[DataMember(Name = "isDrawn")]
		public int IsDrawn { get; set; }
		
		[DataMember(Name = "teamName")]
		public string TeamName { get; set; }
		
		[DataMember(Name = "teamNameInternational")]
		public string TeamNameInternational { get; set; }
		
		[DataMember(Name = "teamCode")]
		public string TeamCode { get; set; }
		
		[DataMember(Name = "teamCodeInternational")]
		public string TeamCodeInternational { get; set; }
		
		[DataMember(Name = "teamNickname")]
		public string TeamNickname { get; set; }
		
		[DataMember(Name = "teamNicknameInternational")]
		public string TeamNicknameInternational { get; set; }
		
		[DataMember(Name = "externalId")]
		public string ExternalId { get; set; }

		/// <summary>
		/// Strings start empty rather than null, so they can be read before any assignment. TeamId,
		/// IsHomeCompetitor, ResultPlacing and IsDrawn keep the int default of 0.
		/// </summary>
		public ScheduleMessageCompetitor()
		{
			this.ScoreString = string.Empty;
			this.ScoreSecondaryString = string.Empty;
			this.CompletionStatus = CompletionStatus.Unspecified;
			this.TeamName = string.Empty;
			this.TeamNameInternational = string.Empty;
			this.TeamCode = string.Empty;
			this.TeamCodeInternational = string.Empty;
			this.TeamNickname = string.Empty;
			this.TeamNicknameInternational = string.Empty;
			this.ExternalId = string.Empty;
		}

		/// <summary>
		/// MemberwiseClone copies each member's value. The members are ints, CompletionStatus and
		/// immutable strings, so editing a number or string on the copy leaves the original
		/// unchanged.
		/// </summary>
		public ScheduleMessageCompetitor Clone()
		{
			return (ScheduleMessageCompetitor)this.MemberwiseClone();
		}
	}
}
