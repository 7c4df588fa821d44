/*
 * Converts a free-throw count into the AwardedFreeThrows enum.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;

namespace QuadeTra.LiveStats.Basketball.Domain.Extensions
{
    internal static class IntegerExtensions
    {
        /// <summary>
        /// Only counts from 0 to 3 are accepted: 2 gives Two, while 4 or -1 throws
        /// ArgumentOutOfRangeException naming the parameter.
        /// </summary>
        public static AwardedFreeThrows ToAwardedFreeThrows(this int freeThrowsCount) =>
            freeThrowsCount switch
            {
                0 => AwardedFreeThrows.None,
                1 => AwardedFreeThrows.One,
                2 => AwardedFreeThrows.Two,
                3 => AwardedFreeThrows.Three,
                _ => throw new ArgumentOutOfRangeException(nameof(freeThrowsCount))
            };
    }
}
