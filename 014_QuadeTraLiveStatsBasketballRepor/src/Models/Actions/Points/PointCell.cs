using System.Drawing;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Points;

/// <summary>
/// Cell in the running score. The defaults are an empty value, no shirt number and black ink.
/// </summary>
public struct PointCell()
{
    public PointsValue Value { get; set; } = PointsValue.Empty;

    public string? PlayerShirtNumber { get; set; } = null;

    /// <summary> Whether the action is the last in the period </summary>
    public bool IsLastActionInPeriod { get; set; } = false;

    /// <summary> Whether the action is the last in the game </summary>
    public bool IsLastActionInGame { get; set; } = false;

    public Color Ink { get; set; } = Color.Black;
}
