/*
 * Gives each SportType a display name spelled like its member name, so IceHockey stays "IceHockey"
 * with no space.
 */
using System;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared
{
    public static class SportTypeExtensions
    {
        public static string GetDisplayName(this SportType sportType)
        {
            switch (sportType)
            {
                case SportType.Basketball:
                    return "Basketball";
                case SportType.Soccer:
                    return "Soccer";
                case SportType.Football:
                    return "Football";
                case SportType.Volleyball:
                    return "Volleyball";
                case SportType.IceHockey:
                    return "IceHockey";
                // Any value outside the five members, such as (SportType)7 cast from an int,
                // throws instead of returning a name.
                default:
                    throw new ArgumentOutOfRangeException(nameof(sportType), sportType, null);
            }
        }
    }
}
