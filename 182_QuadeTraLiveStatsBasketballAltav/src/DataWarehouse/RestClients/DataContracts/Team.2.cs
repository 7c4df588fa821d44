/*
 * Data contract for one team in the REST data. It holds the team number, details, competition
 * statistics, and player and staff arrays. Any of these stays at its default, null or 0, when
 * absent from the JSON.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClients.DataContracts
{
	[DataContract]
	public class Team
	{
		[DataMember(Name = "teamNumber")]
		public int TeamNumber { get; set; }

		[DataMember(Name = "details")]
		public Details Details { get; set; }

		[DataMember(Name = "competitionStatistics")]
		public CompetitionStatistics CompetitionStatistics { get; set; }

		[DataMember(Name = "players")]
		public Player[] Players { get; set; }

		[DataMember(Name = "staff")]
		public Staff[] Staff { get; set; }
	}
}
