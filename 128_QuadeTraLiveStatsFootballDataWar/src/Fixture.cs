/*
 * Root of a pre-match fixture: match information, the rules setup, the officials list and the
 * standings table, each left null when its JSON key is missing.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class Fixture
	{
        [DataMember(Name = "matchInformation")]
        public MatchInformation MatchInformation { get; set; }

        [DataMember(Name = "setup")]
        public Setup Setup { get; set; }

        [DataMember(Name = "officials")]
        public Official[]  Officials { get; set; }

        [DataMember(Name = "standings")]
        public Standing[] Standings { get; set; }
    }
}
