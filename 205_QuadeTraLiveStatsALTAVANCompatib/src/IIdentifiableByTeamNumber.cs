/*
 * Exposes a read-only team number for records that are keyed by team.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball
{
    public interface IIdentifiableByTeamNumber
    {
        int TeamNumber { get; }
    }
}
