/*
 * Data contracts for the "boxscore" feed message. The message holds one entry per team, and each
 * team entry holds its match totals, split into player statistics and team statistics, plus an
 * array of per-period scores. The DataMember names set the field names on the wire, so renaming a
 * property leaves the feed format unchanged.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Box score per team: match totals and one entry per period.
    /// </summary>
    [DataContract]
    [MessageType("boxscore")]
    public class BoxScoreMessage : MessageBase
    {
        [DataMember(Name = "teams")]
        public BoxScoreMessageTeam[] Teams { get; set; }
    }

    [DataContract]
    public class BoxScoreMessageTeam : IIdentifiableByTeamNumber
    {
        [DataMember(Name = "teamNumber")]
        public int TeamNumber { get; set; }

        [DataMember(Name = "total")]
        public BoxScoreMessageTotal Total { get; set; }

        [DataMember(Name = "periods")]
        public PeriodBoxScore[] Periods { get; set; }
    }

    [DataContract]
    public class BoxScoreMessageTotal
    {
        /// <summary>
        /// One statistics entry per player, each told apart by its Pno.
        /// </summary>
        [DataMember(Name = "players")]
        public BoxScoreMessagePlayerStats[] Players { get; set; }

        [DataMember(Name = "team")]
        public BoxScoreMessageTeamStats Team { get; set; }
    }
}
