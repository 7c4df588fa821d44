using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common
{
    /// <summary>
    /// Represents a fixture.
    /// </summary>
    [DataContract]
    public record FixtureDto
    {
        /// <summary>
        /// The QuadeTra ID of a fixture.
        /// </summary>
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public required string Id { get;  init;}

        /// <summary>
        /// A QuadeTra match.
        /// </summary>
        [DataMember(Name = "match")]
        [JsonPropertyName("match")]
        public required MatchDto Match { get;  init;}

        /// <summary>
        /// A QuadeTra competition.
        /// </summary>
        [DataMember(Name = "competition")]
        [JsonPropertyName("competition")]
        public required CompetitionDto Competition { get;  init;}

        /// <summary>
        /// A QuadeTra competitor. 
        /// </summary>
        [DataMember(Name = "competitors")]
        [JsonPropertyName("competitors")]
        public required CompetitorDto[] Competitors { get;  init;} = [];

        /// <summary>
        /// A venue.
        /// </summary>
        [DataMember(Name = "venue")]
        [JsonPropertyName("venue")]
        public required VenueDto Venue { get;  init;}

        /// <summary>
        /// An Official
        /// </summary>
        [DataMember(Name = "officials")]
        [JsonPropertyName("officials")]
        public required OfficialDto[] Officials { get;  init;} = [];

        /// <summary>
        /// A QuadeTra League.
        /// </summary>
        [DataMember(Name = "league")]
        [JsonPropertyName("league")]
        public required LeagueDto League { get;  init;}

        /// <summary>
        /// Custom data about a match, competitor, competition, or athlete.
        /// </summary>
        [DataMember(Name = "metadataProperties")]
        [JsonPropertyName("metadataProperties")]
        public required MetadataPropertyDto[] MetadataProperties { get;  init;} = [];

        /// <summary>
        /// An array of ScheduledMatchDto objects.
        /// </summary>
        [DataMember(Name = "scheduledMatches")]
        [JsonPropertyName("scheduledMatches")]
        public required ScheduledMatchDto[] ScheduledMatches { get;  init;} = [];
    }
}
