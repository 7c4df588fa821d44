/*
 * Holds the period structure from Setup.Periods: the number of periods, period length, whether
 * extra time applies and how long it lasts, and the break lengths. Every value is passed through
 * unchanged, and an absent key gives 0 or false.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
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
