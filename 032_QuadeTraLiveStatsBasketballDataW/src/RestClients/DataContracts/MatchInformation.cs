/*
 * Groups the match, league, competition, venue and teams blocks found under the fixture's
 * "matchInformation" key. Each property stays null when its key is absent.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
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
