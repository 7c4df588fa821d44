/*
 * Short offsets for two clock data fields and for the clock-running, clock-mode and
 * shot-clock-running markers.
 */
namespace LiveStats.ExternalDevices.ScoreboardIntegration.Constants
{
    public static class DataPositions
    {
        public const short FirstClockDataPosition = 2;
        public const short SecondClockDataPosition = 4;
        public const short IsClockRunningPosition = 116;
        public const short ClockModePosition = 117;
        public const short IsShotClockRunningPosition = 118;
    }
}
