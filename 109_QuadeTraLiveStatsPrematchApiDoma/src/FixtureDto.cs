using System;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Prematch.Api.Domain.Shared
{
    /// <summary>
    /// A Fixture carries the key competition events for a fixture such as the
    /// competitors, venue and the date and time of the event.
    /// </summary>
    public record FixtureDto
    {
        /// <summary>
        /// Unique QuadeTra assigned ID for this fixture
        /// </summary>
        public long Id { get; init; }

        /// <summary>
        /// UTC start time for the game
        /// </summary>
        public DateTime StartTimeUtc { get; init; }

        /// <summary>
        /// Competition for this fixture
        /// </summary>
        public CompetitionDto Competition { get; init; }
        
        /// <summary>
        /// Competitors in the fixture
        /// </summary>
        public CompetitorDto[] Competitors { get; init; }

        /// <summary>
        /// Venue for this game fixture
        /// </summary>
        public VenueDto Venue { get; init; }

        /// <summary>
        /// Officials in the fixture
        /// </summary>
        public OfficialDto[] Officials { get; init; }

        /// <summary>
        /// Length of a fixture period
        /// </summary>
        public TimeSpan? PeriodLength { get; init; }

        /// <summary>
        /// Properties that hold fixture data
        /// </summary>
        public MetadataPropertyDto[] MetadataProperties { get; init; }
    }
}
