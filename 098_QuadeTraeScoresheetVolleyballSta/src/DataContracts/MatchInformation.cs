/*
 * Groups the descriptive parts of a fixture, namely competition, venue, league, match and teams,
 * under the matchInformation key of Fixture.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class MatchInformation
    {
        [DataMember(Name = "competition")]
        public Competition Competition { get; set; }

        [DataMember(Name = "venue")]
        public Venue Venue { get; set; }

        [DataMember(Name = "league")]
        public League League { get; set; }

        [DataMember(Name = "match")]
        public Match Match { get; set; }

        /// <summary>
        /// The teams key holds an object that wraps a further teams array, not the array itself.
        /// </summary>
        [DataMember(Name = "teams")]
        public TeamsCollection Teams { get; set; }
    }
}
