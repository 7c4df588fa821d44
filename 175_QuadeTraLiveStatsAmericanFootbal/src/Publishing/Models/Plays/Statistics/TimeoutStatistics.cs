namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    /// <summary>
    /// A timeout entry of a play: only the side that called it.
    /// </summary>
    public class TimeoutStatistics : TeamModelBase
    {
    }
}
