/*
 * Has no serialization attributes, so NO is 0 and YES is 1.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    public enum IsNeutralVenue
    {
        NO,
        YES
    }
}
