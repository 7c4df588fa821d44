namespace QuadeTra.LiveStats.Basketball.ReportingService;

/// <summary>
/// Represents a location on a court.
/// </summary>
/// <param name="X">The X coordinate on the court (null if not available)</param>
/// <param name="Y">The Y coordinate on the court (null if not available)</param>
public sealed record CourtCoordinates(float? X, float? Y);
