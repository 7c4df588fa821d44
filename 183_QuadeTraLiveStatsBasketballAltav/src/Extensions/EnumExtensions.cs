/*
 * Enum helpers for flipping a court side and raising domain errors.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions
{
    internal static class EnumExtensions
    {
        /// <summary>
        /// Undefined stays Undefined and Left becomes Right; every other value, Right included,
        /// becomes Left.
        /// </summary>
        public static Location Negate(this Location location)
        {
            switch (location)
            {
                case Location.Undefined: return Location.Undefined;
                default: return Location.Left;
                case Location.Left: return Location.Right;
            }
        }

        public static void Throw(this ErrorCode error, string message = null)
        {
            throw Exception(error, message);
        }

        /// <summary>
        /// Uses the enum name when no message is given; returning rather than throwing lets callers
        /// write throw error.Exception().
        /// </summary>
        public static DomainException Exception(this ErrorCode error, string message = null)
            => new DomainException((int) error, message ?? error.ToString());
    }
}
