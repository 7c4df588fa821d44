/*
 * Groups one period's box score: the period number and type, per-player stats and team stats.
 * Clone gives the copy its own team stats and player array through their Clone methods, so the
 * copy can be edited without changing the source.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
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

        public PeriodBoxScore Clone()
        {
            var clone = (PeriodBoxScore) MemberwiseClone();
            clone.Team = Team?.Clone();
            // A null Players array stays null in the clone, as Team does with the null-conditional
            // operator.
            clone.Players = Players == null ? null : new BoxScoreMessagePlayerStats[Players.Length];
            for (var index = 0; index < (Players?.Length ?? 0); index++)
            {
                // A null entry in Players stays null in the clone instead of being cloned.
                clone.Players[index] = Players[index]?.Clone();
            }
            return clone;
        }
    }
}
