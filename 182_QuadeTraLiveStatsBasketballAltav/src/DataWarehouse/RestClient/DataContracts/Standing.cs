/*
 * Holds one team's row in a standings table: names and codes in local and international forms, the
 * competitor id, round, match type, pool and phase, position, and won, lost, drawn and played
 * counts with standing points.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    public class Standing
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }
        
        /// <summary>
        /// The property is named TeamNickame and binds to the key teamNickname through its
        /// DataMember name.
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

        [DataMember(Name = "roundNumber")]
        public string RoundNumber { get; set; }

        /// <summary>
        /// MatchType is not nullable here, unlike in ScheduleMatch, so a missing value deserializes
        /// to Regular.
        /// </summary>
        [DataMember(Name = "matchType")]
        public MatchType MatchType { get; set; }

        /// <summary>
        /// PoolNumber and the counts below are plain ints, so absent keys read as 0.
        /// </summary>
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
        /// Standing points are a double, so they can hold fractional values.
        /// </summary>
        [DataMember(Name = "standingPoints")]
        public double StandingPoints { get; set; }
    }
}
