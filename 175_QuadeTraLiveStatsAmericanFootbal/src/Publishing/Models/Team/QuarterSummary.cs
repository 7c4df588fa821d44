using QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Team
{
    /// <summary>
    /// The summary item that closes a quarter's play-by-play list.
    /// </summary>
    public class QuarterSummary : PlayByPlayBaseElement
    {
    }
}
