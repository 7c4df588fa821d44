using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Prematch.Api.Domain.Shared
{
    /// <summary>
    /// One side of a fixture. Every member is init-only, so a competitor is fixed once built;
    /// arrays may be null when not supplied. HomeCompetitorId names which competitor is home, so it
    /// need not equal Team's id.
    /// </summary>
    public sealed record CompetitorDto
    {
        /// <summary>
        /// Team details
        /// </summary>
        public TeamDto Team { get; init; }

        /// <summary>
        /// Provides the id for the Competitor that has been declared as
        /// as the home competitor
        /// </summary>
        public long HomeCompetitorId { get; init; }

        /// <summary>
        /// Roster of players for this competitor
        /// </summary>
        public PlayerDto[] Roster { get; init; }

        /// <summary>
        /// Lineup of players for this competitor for this fixture
        /// </summary>
        public PlayerDto[] Lineups { get; init; }

        /// <summary>
        /// Staff members for this competitor
        /// </summary>
        public StaffMemberDto[] StaffMembers { get; init; }

        /// <summary>
        /// Overall team record
        /// </summary>
        /// <example>13-2</example>
        public string OverallRecord { get; init; }
    }
}
