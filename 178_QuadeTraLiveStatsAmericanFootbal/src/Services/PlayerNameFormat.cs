/*
 * Chooses how player names render: jersey number with name, or full name.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public enum PlayerNameFormat
    {
        JerseyNumberAndName,
        FullName
    }
}
