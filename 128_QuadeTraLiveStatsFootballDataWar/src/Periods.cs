/*
 * Describes period count and length, extra time and half-time length. Number and Length are read
 * from the keys numberOfPeriods and periodLength.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class Periods
    {
        [DataMember(Name = "numberOfPeriods")]
        public int? Number { get; set; }

        [DataMember(Name = "periodLength")]
        public int? Length { get; set; }

        [DataMember(Name = "extraTime")]
        public bool? ExtraTime { get; set; }

        [DataMember(Name = "extraTimeLength")]
        public int? ExtraTimeLength { get; set; }

        [DataMember(Name = "halfTimeLength")]
        public int? HalfTimeLength { get; set; }
    }
}
