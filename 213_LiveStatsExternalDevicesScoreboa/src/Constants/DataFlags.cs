/*
 * Single-character markers for clock running, clock stopped and minutes clock mode.
 */
namespace LiveStats.ExternalDevices.ScoreboardIntegration.Constants
{
    public static class DataFlags
    {
        public const char ClockIsRunningFlag = 'R';
        public const char ClockIsStoppedFlag = 'S';
        public const char MinutesClockModeFlag = ':';
    }
}
