/*
 * Shot qualifiers held as an array; Unknown is the zero default value.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Shots
{
    public enum ShotQualifier
    {
        Unknown,
        SecondChance,
        FastBreak,
        FromTurnover,
        PointsInThePaint,
        Blocked
    }
}
