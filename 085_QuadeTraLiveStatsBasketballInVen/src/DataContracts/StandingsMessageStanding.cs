/*
 * Records one competitor's place in a standings table: team names and codes, the round, match
 * type, pool and phase, and its position, game counts and points. With no constructor, strings
 * start as null and numbers at 0. Clone returns a MemberwiseClone copy.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public class StandingsMessageStanding
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        /// <summary>
        /// The property is spelled TeamNickName while the wire name is "teamNickname"; the
        /// data-member Name, not the property name, decides the serialized field.
        /// </summary>
        [DataMember(Name = "teamNickname")]
        public string TeamNickName { get; set; }

        [DataMember(Name = "teamCode")]
        public string TeamCode { get; set; }

        [DataMember(Name = "teamNameInternational")]
        public string TeamNameInternational { get; set; }

        [DataMember(Name = "teamNicknameInternational")]
        public string TeamNicknameInternational { get; set; }

        [DataMember(Name = "teamCodeInternational")]
        public string TeamCodeInternational { get; set; }

        [DataMember(Name = "competitorId")]
        public int CompetitorId { get; set; }

        [DataMember(Name = "roundNumber")]
        public string RoundNumber { get; set; }

        [DataMember(Name = "matchType")]
        public MatchType MatchType { get; set; }

        [DataMember(Name = "poolNumber")]
        public int PoolNumber { get; set; }

        [DataMember(Name = "phaseName")]
        public string PhaseName { get; set; }

        [DataMember(Name = "position")]
        public int Position { get; set; }

        [DataMember(Name = "played")]
        public int Played { get; set; }

        [DataMember(Name = "won")]
        public int Won { get; set; }

        [DataMember(Name = "lost")]
        public int Lost { get; set; }

        [DataMember(Name = "drawn")]
        public int Drawn { get; set; }

        /// <summary>
        /// A double, unlike the int game counts, so a value such as 1.5 is kept when serialized.
        /// </summary>
        [DataMember(Name = "standingPoints")]
        public double StandingPoints { get; set; }

        public StandingsMessageStanding Clone()
        {
            return (StandingsMessageStanding) MemberwiseClone();
        }
    }
}
