/*
 * Wraps the period count, read from numberOfPeriods, inside a match setup.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class Periods
    {
        [DataMember(Name = "numberOfPeriods")]
        public int Number { get; set; }
    }
}
