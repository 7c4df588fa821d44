/*
 * Holds one team's score, remaining timeouts and foul count, identified by TeamNumber. With only
 * int members, the MemberwiseClone copy shares nothing with the source.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
	[DataContract]
	public class TeamScore
	{
		[DataMember(Name="teamNumber")]
		public int TeamNumber { get; set; }

		[DataMember(Name = "score")]
		public int Score { get; set; }

		[DataMember(Name = "timeoutsRemaining")]
		public int TimeoutsRemaining { get; set; }

		[DataMember(Name = "fouls")]
		public int Fouls { get; set; }

		public TeamScore Clone()
		{
			return (TeamScore) this.MemberwiseClone();
		}
	}
}
