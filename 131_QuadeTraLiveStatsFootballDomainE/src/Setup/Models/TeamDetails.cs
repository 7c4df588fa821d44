/*
 * Groups a team's setup data for serialization: identifiers, names and codes, colors, staff list,
 * advantage, and two sets of win, loss and draw records.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
	[DataContract]
	public class TeamDetails
	{
		[DataMember(Name = "dwhTeamId")]
		public int DwhTeamId { get; set; }
		[DataMember(Name = "externalId")]
		public string ExternalId { get; set; }
		[DataMember(Name = "name")]
		public string Name { get; set; }
		[DataMember(Name = "shortName")]
		public string ShortName { get; set; }
		[DataMember(Name = "shortTeamCode")]
		public string ShortTeamCode { get; set; }
		[DataMember(Name = "longTeamCode")]
		public string LongTeamCode { get; set; }
		/// <summary>
		/// Nothing here initializes this array, so it is null unless set or deserialized.
		/// </summary>
		[DataMember(Name = "staff")]
		public Staff[] Staff { get; set; }
		[DataMember(Name = "primaryColor")]
		public string PrimaryColor { get; set; }
		[DataMember(Name = "secondaryColor")]
		public string SecondaryColor { get; set; }
		[DataMember(Name = "isExhibitionGame")]
		public bool IsExhibitionGame { get; set; }
		/// <summary>
		/// Not required; when absent it stays at TeamAdvantage.None, the first member.
		/// </summary>
		[DataMember(Name = "teamAdvantage", IsRequired = false)]
		public TeamAdvantage TeamAdvantage { get; set; }
		[DataMember(Name = "competitionStatistics")]
		public TeamStatistics CompetitionStatistics { get; set; }
		[DataMember(Name = "conferenceStatistics")]
		public TeamStatistics ConferenceStatistics { get; set; }
	}
}
