namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

/// <summary>
/// Will be applied to a set of UI-only settings on some assorted ViewModels which can respond to a hold keypress/button.
/// </summary>
public interface IHoldable
{
    /// <summary>
    /// UI-only state and not part of match data.
    /// </summary>
    bool IsOnHold { get; set; }
}
