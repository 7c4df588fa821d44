/*
 * Maps each supported sport to the name shown to users. Any other value, such as an undefined enum
 * number, throws ArgumentOutOfRangeException instead of returning a fallback.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Helpers
{
    using System;
    using Domain;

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
                default:
                    throw new ArgumentOutOfRangeException(nameof(sportType), sportType, null);
            }
        }
    }
}
