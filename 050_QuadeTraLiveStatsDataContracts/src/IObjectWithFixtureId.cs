/*
 * Shared contract for objects that expose a settable fixture id string.
 */
namespace QuadeTra.LiveStats.DataContracts
{
    public interface IObjectWithFixtureId
    {
        string FixtureId { get; set; }
    }
}
