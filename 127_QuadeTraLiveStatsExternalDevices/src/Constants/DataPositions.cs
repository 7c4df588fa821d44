/*
 * Positions of the two clock fields and of the clock, clock mode and shot clock state flags.
 */
namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Constants
{
    public static class DataPositions
    {
        public const short FirstClockDataPosition = 2;
        /// <summary>
        /// Follows the first two-long clock field at 2–3 directly.
        /// </summary>
        public const short SecondClockDataPosition = 4;
        public const short IsClockRunningPosition = 116;
        public const short ClockModePosition = 117;
        public const short IsShotClockRunningPosition = 118;
    }
}
