using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions
{
    /// <summary>
    /// Converts between the hub, contract and domain forms of one enum, which share their member
    /// names; a member missing from the target enum throws.
    /// </summary>
    internal static class EnumConversionExtensions
    {
        public static T ConvertTo<T>(this Enum value) where T : struct, Enum
        {
            return Enum.Parse<T>(value.ToString());
        }
    }
}
