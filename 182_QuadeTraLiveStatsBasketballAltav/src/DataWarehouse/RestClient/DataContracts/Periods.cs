/*
 * Period layout for a match: count and length of periods, whether extra time applies and its
 * length, and two break values; all are plain values, so missing keys read as 0 or false.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
	[DataContract]
	public class Periods
	{
		[DataMember(Name = "numberOfPeriods")]
		public int NumberOfPeriods { get; set; }

		[DataMember(Name = "periodLength")]
		public int PeriodLength { get; set; }

		[DataMember(Name = "extraTime")]
		public bool ExtraTime { get; set; }

		[DataMember(Name = "extraTimeLength")]
		public int ExtraTimeLength { get; set; }

		[DataMember(Name = "breakPeriod")]
		public int BreakPeriod { get; set; }

		[DataMember(Name = "breakHalfTime")]
		public int BreakHalfTime { get; set; }
	}
}
