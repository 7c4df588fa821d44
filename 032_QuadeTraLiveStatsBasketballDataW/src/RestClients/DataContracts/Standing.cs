/*
 * Maps one row of the fixture's "standings" list: team names and codes, pool and round, and the
 * win, loss and draw counts. Most fields here are non-nullable, so a missing key yields 0 or the
 * enum's default rather than null.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class Standing
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

        /// <summary>
        /// The property is spelled TeamNickame, but it reads the JSON key "teamNickname".
        /// </summary>
        [DataMember(Name="teamNickname")]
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
        /// MatchType is not nullable, so when EnumSerializer cannot parse it, it returns the first
        /// entry from Enum.GetValues.
        /// </summary>
        [DataMember(Name = "matchType")]
        [JsonConverter(typeof(EnumSerializer))]
        public MatchType MatchType { get; set; }

        /// <summary>
        /// A missing poolNumber reads as 0.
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
        /// Standing points are a double, so fractional values are read as given.
        /// </summary>
        [DataMember(Name = "standingPoints")]
        public double StandingPoints { get; set; }
    }
}
