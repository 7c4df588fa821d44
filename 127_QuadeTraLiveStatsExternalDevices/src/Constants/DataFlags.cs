/*
 * Single-character flags for a running or stopped clock and for the minutes clock mode.
 */
namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Constants
{
    public static class DataFlags
    {
        public const char ClockIsRunningFlag = 'R';
        public const char ClockIsStoppedFlag = 'S';
        public const char MinutesClockModeFlag = ':';
    }
}
