/*
 * One row of a standings table: the team's names and codes, the round, match type, pool and phase
 * the row belongs to, its position, games played, won, lost and drawn, standing points and team
 * id. Every count is nullable, so a missing value stays null rather than reading as 0.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2
{
    [DataContract]
    public sealed class Standing
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }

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

        [DataMember(Name = "roundNumber")]
        public string RoundNumber { get; set; }

        [DataMember(Name = "matchType")]
        [JsonConverter(typeof(EnumSerializer))]
        public MatchType? MatchType { get; set; }

        [DataMember(Name = "poolNumber")]
        public int? PoolNumber { get; set; }

        [DataMember(Name = "phaseName")]
        public string PhaseName { get; set; }

        [DataMember(Name = "position")]
        public int? Position { get; set; }

        [DataMember(Name = "played")]
        public int? Played { get; set; }

        [DataMember(Name = "won")]
        public int? Won { get; set; }

        [DataMember(Name = "lost")]
        public int? Lost { get; set; }

        [DataMember(Name = "drawn")]
        public int? Drawn { get; set; }

        /// <summary>
        /// A double, so fractional points are kept.
        /// </summary>
        [DataMember(Name = "standingPoints")]
        public double? StandingPoints { get; set; }

        /// <summary>
        /// Starts as a new Id, so when built through a normal constructor and the JSON omits
        /// teamId, the property is an empty Id rather than null.
        /// </summary>
        [DataMember(Name = "teamId")]
        public Id TeamId { get; set; } = new Id();
    }
}
