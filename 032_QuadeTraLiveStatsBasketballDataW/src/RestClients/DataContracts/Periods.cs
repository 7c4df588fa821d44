using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    /// <summary>
    /// Period timing rules; times are in seconds unless stated otherwise.
    /// </summary>
    [DataContract]
    public class Periods
    {
        /// <summary>
        /// Defines the number of periods in a match
        /// </summary>
        [DataMember(Name = "numberOfPeriods")]
        public int NumberOfPeriods { get; set; }

        /// <summary>
        /// Defines the length each period in SECONDS (600 = 10 minutes)
        /// </summary>
        [DataMember(Name = "periodLength")]
        public int PeriodLength { get; set; }

        /// <summary>
        /// Defines whether extratime periods will be played
        /// </summary>
        [DataMember(Name = "extraTime")]
        public bool ExtraTime { get; set; }

        /// <summary>
        /// Defines the length of extratime period
        /// </summary>
        [DataMember(Name = "extraTimeLength")]
        public int ExtraTimeLength { get; set; }

        /// <summary>
        /// Defines the length of break between periods in SECONDS
        /// </summary>
        [DataMember(Name = "breakPeriod")]
        public int BreakPeriod { get; set; }

        /// <summary>
        /// Defines the length of half time in SECONDS
        /// </summary>
        [DataMember(Name = "breakHalfTime")]
        public int BreakHalfTime { get; set; }
    }
}
