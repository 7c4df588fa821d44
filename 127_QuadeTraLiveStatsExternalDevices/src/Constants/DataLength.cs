/*
 * Length of each clock field, shared by both clock data positions.
 */
namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Constants
{
    public static class DataLength
    {
        public const short ClockDataLength = 2;
    }
}
