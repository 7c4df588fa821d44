/*
 * Box score for one period, holding per-player stats and team stats, with a Clone that copies the
 * team and each player.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public class PeriodBoxScore
    {
        [DataMember(Name = "period")]
        public int Period { get; set; }

        [DataMember(Name = "periodType")]
        public PeriodType PeriodType { get; set; }

        [DataMember(Name = "players")]
        public BoxScoreMessagePlayerStats[] Players { get; set; }

        [DataMember(Name = "team")]
        public BoxScoreMessageTeamStats Team { get; set; }

        /// <summary>
        /// Players must be non-null, because its Length is read directly. Null player entries and a
        /// null Team stay null in the copy.
        /// </summary>
        public PeriodBoxScore Clone()
        {
            var msg = (PeriodBoxScore) MemberwiseClone();

            msg.Team = Team?.Clone();

            msg.Players = new BoxScoreMessagePlayerStats[Players.Length];
            for (var c = 0; c < Players.Length; c++)
            {
                msg.Players[c] = Players[c]?.Clone();
            }

            return msg;
        }
    }
}
