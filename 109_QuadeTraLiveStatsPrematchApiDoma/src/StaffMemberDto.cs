/*
 * Competitor staff member: shared person fields plus a free-text role.
 */
namespace QuadeTra.LiveStats.Prematch.Api.Domain.Shared
{
    public sealed record StaffMemberDto : PersonDto
    {
        public string Role { get; set; }
    }
}
