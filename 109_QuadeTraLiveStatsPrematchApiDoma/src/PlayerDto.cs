/*
 * Roster or lineup entry for a competitor: person fields plus role, position, and numbers kept as
 * strings.
 */
namespace QuadeTra.LiveStats.Prematch.Api.Domain.Shared
{
    public sealed record PlayerDto : PersonDto
    {
        public string Role { get; set; }
        public string StatCrewNumber { get; set; }
        public string Position { get; set; }
        public string ShirtNumber { get; set; }
    }
}
