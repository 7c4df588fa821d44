/*
 * Groups everything loaded for one fixture: match information, officials, setup, standings and a
 * schedule of matches; arrays stay null when their keys are absent.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
	[DataContract]
	public class Fixture
	{
		[DataMember(Name = "matchInformation")]
		public MatchInformation MatchInformation { get; set; }

		[DataMember(Name = "officials")]
		public Staff[] Officials { get; set; }

		[DataMember(Name = "setup")]
		public Setup Setup { get; set; }

		[DataMember(Name = "standings")]
		public Standing[] Standings { get; set; }

		[DataMember(Name = "matches")]
		public ScheduleMatch[] ScheduledMatches { get; set; }
	}
}
