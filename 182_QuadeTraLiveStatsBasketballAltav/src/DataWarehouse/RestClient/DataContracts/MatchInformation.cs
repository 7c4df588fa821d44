/*
 * Bundles the match, league, competition, venue and teams objects that Fixture exposes as
 * matchInformation; each part is null when its key is missing.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
	[DataContract]
	public class MatchInformation
	{
		[DataMember(Name = "match")]
		public Match Match { get; set; }

		[DataMember(Name = "league")]
		public League League { get; set; }

		[DataMember(Name = "competition")]
		public Competition Competition { get; set; }

		[DataMember(Name = "venue")]
		public Venue Venue { get; set; }

		[DataMember(Name = "teams")]
		public Teams Teams { get; set; }
	}
}
