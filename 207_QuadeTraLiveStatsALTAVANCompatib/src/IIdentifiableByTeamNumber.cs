/*
 * Exposes a read-only team number for objects tied to one team.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball
{
    public interface IIdentifiableByTeamNumber
    {
        int TeamNumber { get; }
    }
}
