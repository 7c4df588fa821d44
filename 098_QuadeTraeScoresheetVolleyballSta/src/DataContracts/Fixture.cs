/*
 * Forms the root of a pre-match payload, grouping match information, the set-scoring setup and the
 * officials list; PreMatchDataClient returns this type from GetFixture.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class Fixture
    {
        [DataMember(Name = "matchInformation")]
        public MatchInformation MatchInformation { get; set; }

        [DataMember(Name = "setup")]
        public Setup Setup { get; set; }

        [DataMember(Name = "officials")]
        public Official[] Officials { get; set; }
    }
}
