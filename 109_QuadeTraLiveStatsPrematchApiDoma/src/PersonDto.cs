/*
 * Base record with ID and names, inherited by officials, players and staff.
 */
namespace QuadeTra.LiveStats.Prematch.Api.Domain.Shared
{
    public record PersonDto
    {
        public long Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
