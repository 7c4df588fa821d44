/*
 * Groups the five parts describing a match, namely the match itself, its league, competition,
 * venue and teams, as nested objects; any part absent from the JSON is left null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1
{
    [DataContract]
    public class MatchInformation
    {
        [DataMember(Name = "match")]
        public Match Match { get; set; }

        [DataMember(Name = "league")]
        public League League { get; set; }

        [DataMember(Name = "competition")]
        public Competition Competition { get; set; }

        [DataMember(Name = "venue")]
        public Venue Venue { get; set; }

        [DataMember(Name = "teams")]
        public Teams Teams { get; set; }
    }
}
