/*
 * Groups the descriptive parts of a fixture: competition, venue, league, the match itself and the
 * teams. The teams are wrapped one level deeper in TeamsCollection under its own teams key.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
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

        [DataMember(Name = "teams")]
        public TeamsCollection Teams { get; set; }
    }
}
