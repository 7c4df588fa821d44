/*
 * Whether the capture of a statistic counts as reliable or not.
 */
namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    public enum CaptureState
    {
        Reliable,
        Unreliable
    }
}
