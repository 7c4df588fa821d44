/*
 * Serializable description of one game carried in a license, sent to clients as part of the
 * detailed license info. Wire names are camelCase and fixed by the DataMember attributes, so
 * renaming a property does not change the payload. Only Id and StreamKey are required. Every other
 * field is nullable and stays null when the source has no value.
 */
using System;
using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Hubs.Licensing.Models
{
    [DataContract]
    public sealed class LeagueGame
    {
        /// <summary>
        /// Declared as required, so C# rejects any object initializer that does not set it.
        /// </summary>
        [DataMember(Name = "id"), UsedImplicitly]
        public required LeagueGameId Id { get; set; }

        [DataMember(Name = "streamKey"), UsedImplicitly]
        public required string StreamKey { get; set; }
        
        [DataMember(Name = "matchNumber"), UsedImplicitly]
        public int? MatchNumber { get; set; }
        
        [DataMember(Name = "matchName"), UsedImplicitly]
        public string? MatchName { get; set; }
        
        [DataMember(Name = "competitionName"), UsedImplicitly]
        public string? CompetitionName { get; set; }
        
        [DataMember(Name = "competitionNameInternational"), UsedImplicitly]
        public string? CompetitionNameInternational { get; set; }
        
        [DataMember(Name = "venueName"), UsedImplicitly]
        public string? VenueName { get; set; }
        
        /// <summary>
        /// Local and UTC times are kept as two independent values, and nothing here converts one
        /// into the other.
        /// </summary>
        [DataMember(Name = "matchTime"), UsedImplicitly]
        public DateTime? MatchTime { get; set; }
        
        [DataMember(Name = "matchTimeUtc"), UsedImplicitly]
        public DateTime? MatchTimeUtc { get; set; }
        
        [DataMember(Name = "homeTeamName"), UsedImplicitly]
        public string? HomeTeamName { get; set; }
        
        /// <summary>
        /// Each name or code field has an "International" twin, which lets a client choose between
        /// the two display forms.
        /// </summary>
        [DataMember(Name = "homeTeamNameInternational"), UsedImplicitly]
        public string? HomeTeamNameInternational { get; set; }
        
        [DataMember(Name = "homeTeamCode"), UsedImplicitly]
        public string? HomeTeamCode { get; set; }
        
        [DataMember(Name = "homeTeamCodeInternational"), UsedImplicitly]
        public string? HomeTeamCodeInternational { get; set; }
        
        [DataMember(Name = "awayTeamName"), UsedImplicitly]
        public string? AwayTeamName { get; set; }
        
        [DataMember(Name = "awayTeamNameInternational"), UsedImplicitly]
        public string? AwayTeamNameInternational { get; set; }
        
        [DataMember(Name = "awayTeamCode"), UsedImplicitly]
        public string? AwayTeamCode { get; set; }
        
        [DataMember(Name = "awayTeamCodeInternational"), UsedImplicitly]
        public string? AwayTeamCodeInternational { get; set; }
        
        [DataMember(Name = "headerImageUrl"), UsedImplicitly]
        public string? HeaderImageUrl { get; set; }
        
        [DataMember(Name = "footerImageUrl"), UsedImplicitly]
        public string? FooterImageUrl { get; set; }
    }
}
