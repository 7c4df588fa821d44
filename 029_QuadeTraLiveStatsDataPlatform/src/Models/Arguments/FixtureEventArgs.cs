namespace QuadeTra.LiveStats.DataPlatform.Models.Arguments;

/// <summary>
/// Base for every per-fixture event so handlers can always read the fixture id.
/// </summary>
public class FixtureEventArgs : EventArgs
{
    // ReSharper disable once InconsistentNaming
    public required string FixtureId { get; init; }
}
