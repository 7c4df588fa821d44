/*
 * Fixture official, as listed in FixtureDto.Officials: person fields plus a role.
 */
namespace QuadeTra.LiveStats.Prematch.Api.Domain.Shared
{
    public sealed record OfficialDto : PersonDto
    {
        public string Role { get; set; }
    }
}
