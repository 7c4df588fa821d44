/*
 * Mirrors a court side: Left and Right swap, and Undefined stays Undefined.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class LocationExtensions
    {
        public static LocationDto Opposite(this LocationDto location)
        {
            switch (location)
            {
                case LocationDto.Undefined:
                    return LocationDto.Undefined;
                case LocationDto.Left:
                    return LocationDto.Right;
                case LocationDto.Right:
                    return LocationDto.Left;
                default:
                    // Any other value, such as an integer cast to the enum, throws instead of
                    // falling back to a default.
                    throw new ArgumentOutOfRangeException(nameof(location), location, null);
            }
        }
    }
}
