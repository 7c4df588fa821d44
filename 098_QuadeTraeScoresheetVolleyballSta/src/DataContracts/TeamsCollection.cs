/*
 * Wraps the team array, so the JSON nests a teams array inside a teams object.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class TeamsCollection
    {
        [DataMember(Name = "teams")]
        public Team[] Teams { get; set; }
    }
}
