/*
 * Describes one team's row in a standings table: names and codes in local and international forms,
 * where the row sits (round, pool, phase, position) and its results.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    using System.Runtime.Serialization;

    [DataContract]
    public class StandingsMessageStanding
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        /// <summary>
        /// TeamNickame is bound to the "teamNickname" key; the DataMember name, not the property
        /// name, decides which key is read.
        /// </summary>
        [DataMember(Name = "teamNickname")]
        public string TeamNickame { get; set; }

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

        /// <summary>
        /// RoundNumber is text while PoolNumber is an int, so a round value that is not numeric is
        /// still kept as sent.
        /// </summary>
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
        /// StandingPoints is a double, so fractional standing points pass through unrounded.
        /// </summary>
        [DataMember(Name = "standingPoints")]
        public double StandingPoints { get; set; }
    }
}
