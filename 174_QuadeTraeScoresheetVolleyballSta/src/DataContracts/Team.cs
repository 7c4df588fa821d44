/*
 * One team's entry: its number, details, player and official arrays, and optional competition and
 * conference records. The two records are left out when null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
	[DataContract]
	public class Team
	{
		[DataMember(Name = "teamNumber")]
		public int TeamNumber { get; set; }

		[DataMember(Name = "detail")]
		public TeamDetail Details { get; set; }

		[DataMember(Name = "players")]
		public Player[] Players { get; set; }

		[DataMember(Name ="teamOfficials")]
		public TeamOfficial[] TeamOfficials { get; set; }

		[DataMember(Name = "competitionStatistics", EmitDefaultValue = false)]
		public TeamStatistics CompetitionStatistics { get; set; }

		[DataMember(Name = "conferenceStatistics", EmitDefaultValue = false)]
		public TeamStatistics ConferenceStatistics { get; set; }
	}
}
