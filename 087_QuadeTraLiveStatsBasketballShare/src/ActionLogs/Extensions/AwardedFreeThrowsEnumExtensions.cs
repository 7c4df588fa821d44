/*
 * Converts a nullable AwardedFreeThrows value into a free-throw count, either as a plain int or as
 * a nullable int.
 */
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;

public static class AwardedFreeThrowsEnumExtensions
{
    /// <summary>
    /// Maps None through Three to 0 through 3, and null or any other value to 0, so a missing value
    /// and None give the same result.
    /// </summary>
    public static int ToInteger(this AwardedFreeThrows? awardedFreeThrows)
    {
        return awardedFreeThrows switch
        {
            AwardedFreeThrows.None => 0,
            AwardedFreeThrows.One => 1,
            AwardedFreeThrows.Two => 2,
            AwardedFreeThrows.Three => 3,
            _ => 0
        };
    }

    /// <summary>
    /// Same mapping as ToInteger, except that null or an unlisted value gives null. So None gives 0
    /// but null gives null, which keeps "nothing recorded" apart from "zero awarded".
    /// </summary>
    public static int? ToNullableInteger(this AwardedFreeThrows? awardedFreeThrows)
    {
        return awardedFreeThrows switch
        {
            AwardedFreeThrows.None => 0,
            AwardedFreeThrows.One => 1,
            AwardedFreeThrows.Two => 2,
            AwardedFreeThrows.Three => 3,
            _ => null
        };
    }
}
