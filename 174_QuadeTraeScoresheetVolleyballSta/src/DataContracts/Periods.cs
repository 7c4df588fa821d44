/*
 * Carries a period count and a period length as the "number" and "length" data members.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
	[DataContract]
	public class Periods
	{
		[DataMember(Name = "number")]
		public int Number { get; set; }

		[DataMember(Name = "length")]
		public int Length { get; set; }
	}
}
