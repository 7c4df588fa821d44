/*
 * Describes a service round as the scoresheet draws it, with CSS class names for circling and
 * striking through. Also defines a substitute player, who carries the score at which they came on.
 */
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet.Models;

public class ServiceRound
{
    public int? Points { get; set; }
    public bool IsLast { get; set; }
    public bool IsLastAndPointWonByReceiving { get; set; }

    public ServiceRound(int? points)
    {
        Points = points;
    }

    /// <summary>
    /// Only the last round of a service gets circled.
    /// </summary>
    public string GetClassName()
    {
        return !IsLast ? string.Empty : "text-circled";
    }

    public string GetNumberClassName()
    {
        // The condition reduces to IsLast && IsLastAndPointWonByReceiving; only then is the
        // strike-through class left off, and every other round gets it.
        if (IsLast && (!IsLast || IsLastAndPointWonByReceiving))
        {
            return string.Empty;
        }

        return "crossed-out-forward-slash";
    }

    public override string ToString()
    {
        // A round with no points shows as "X".
        return !Points.HasValue ? "X" : Points.Value.ToString();
    }
}

public class SubstitutePlayer : PlayerDetails
{
    public Score SubstitutedAtScore { get; set; }
    public SubstitutePlayer(long playerId, int playerUniformNumber)
        : base(playerId, playerUniformNumber) { }
}
