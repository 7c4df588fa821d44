/*
 * Length constant for a clock data field, fixed at two.
 */
namespace LiveStats.ExternalDevices.ScoreboardIntegration.Constants
{
    public static class DataLength
    {
        public const short ClockDataLength = 2;
    }
}
