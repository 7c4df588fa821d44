/*
 * One licensed match: identifiers, number, competition, venue and team names in local and
 * international forms, two nullable match times and images. Nullable members may hold null, but
 * every required member must still be set on creation.
 */
#nullable enable
namespace QuadeTra.LiveStats.Licensing.Models
{
    public sealed class Match
    {
        public required Id Id { get; set; }

        public required int? Number { get; set; }

        public required string Name { get; set; }

        public required string CompetitionName { get; set; }

        public required string CompetitionNameInternational { get; set; }

        public required string VenueName { get; set; }

        public required DateTime? MatchTime { get; set; }

        public required DateTime? MatchTimeUtc { get; set; }

        /// <summary>
        /// Compared ordinally (case-sensitive) against local game keys and lookup requests in
        /// ActiveLicenseProvider.
        /// </summary>
        public required string StreamKey { get; set; }

        public required string HomeTeamName { get; set; }

        public required string HomeTeamNameInternational { get; set; }

        public required string HomeTeamCode { get; set; }

        public required string HomeTeamCodeInternational { get; set; }

        public required string AwayTeamName { get; set; }

        public required string AwayTeamNameInternational { get; set; }

        public required string AwayTeamCode { get; set; }

        public required string AwayTeamCodeInternational { get; set; }

        public required Image[] Images { get; set; } = Array.Empty<Image>();
    }
}
