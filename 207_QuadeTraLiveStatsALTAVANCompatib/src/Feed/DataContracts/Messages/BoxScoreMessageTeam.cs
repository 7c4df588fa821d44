/*
 * Groups one team's box score, identified by TeamNumber and implementing
 * IIdentifiableByTeamNumber, with match totals under "total" and per-set PeriodBoxScore entries
 * under "sets".
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    [DataContract]
    public class BoxScoreMessageTeam : IIdentifiableByTeamNumber
    {
        [DataMember(Name = "teamNumber")]
        public int TeamNumber { get; set; }

        [DataMember(Name = "total")]
        public BoxScoreMessageTotal Total { get; set; }

        [DataMember(Name = "sets")]
        public PeriodBoxScore[] Sets { get; set; }
    }
}
