/*
 * Unwraps a nullable struct, throwing NotSupportedException rather than the usual
 * InvalidOperationException when it holds no value.
 */
using System;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Translators
{
    public static class Extensions
    {
        public static T GetValueOrThrow<T>(this T? data) where T : struct
        {
            if (!data.HasValue)
            {
                throw new NotSupportedException("Must contain value!");
            }
            return data.Value;
        }
    }
}
