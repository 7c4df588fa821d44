/*
 * Holds a country's two-letter code, IOC code and name as optional strings under camel-case data
 * member names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2
{
	[DataContract]
	public class Country
	{
		[DataMember(Name = "twoLetterCode")]
		public string? TwoLetterCode { get; set; }

		[DataMember(Name = "iocCode")]
		public string? IocCode { get; set; }

		[DataMember(Name = "name")]
		public string? Name { get; set; }
	}
}
