/*
 * Adds an extension that reports whether a causable action was triggered by a booking.
 */
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog
{
    public static class ActionExtensions
    {
        /// <summary>
        /// Returns true only when the causing action is a Booking; a null cause yields false.
        /// </summary>
        public static bool CausedByCard(this ICausable causableAction)
            => causableAction.CausedByAction is Booking;
    }
}
