/*
 * Pairs the per-player stats under "players" with the team aggregate under "team", forming a
 * BoxScoreMessageTeam's "total".
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    [DataContract]
    public class BoxScoreMessageTotal 
    {
        [DataMember(Name = "players")]
        public BoxScoreMessagePlayerStats[] Players { get; set; }

        [DataMember(Name = "team")]
        public BoxScoreMessageTeamStats Team { get; set; }
    }
}
