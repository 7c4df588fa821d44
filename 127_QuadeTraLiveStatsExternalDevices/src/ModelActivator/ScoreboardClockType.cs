/*
 * Clock formats: minutes and seconds, or seconds and milliseconds in two variants.
 */
namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator
{
    public enum ScoreboardClockType
    {
        MinutesSeconds,
        SecondsMilliseconds,
        SecondsMillisecondsOneDigit
    }
}
