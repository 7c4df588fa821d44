using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class LocationExtensions
    {
        /// <summary>
        /// None maps to itself. Any value other than None, Offensive or Defensive throws.
        /// </summary>
        public static LocationDto Opposite(this LocationDto location)
        {
            switch (location)
            {
                case LocationDto.None:
                    return LocationDto.None;
                case LocationDto.Offensive:
                    return LocationDto.Defensive;
                case LocationDto.Defensive:
                    return LocationDto.Offensive;
                default:
                    throw new ArgumentOutOfRangeException(nameof(location), location, null);
            }
        }
    }
}
