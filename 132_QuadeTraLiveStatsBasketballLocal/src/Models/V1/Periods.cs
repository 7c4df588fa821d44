/*
 * Gives the game's period structure: how many periods there are and how long each is, whether
 * extra time is played and its length, and the breaks between periods and at half time.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1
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
