/*
 * Carries the response's status fields. Unlike the other contracts these ints are non-nullable, so
 * a missing key reads as 0, while missing strings stay null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class Meta
	{
		[DataMember(Name = "version")]
		public int Version { get; set; }

		[DataMember(Name = "code")]
		public int Code { get; set; }

		[DataMember(Name = "status")]
		public string Status { get; set; }

		[DataMember(Name = "request")]
		public string Request { get; set; }

		[DataMember(Name = "time")]
		public int Time { get; set; }

		[DataMember(Name = "count")]
		public int Count { get; set; }

		[DataMember(Name = "limit")]
		public int Limit { get; set; }
    }
}
