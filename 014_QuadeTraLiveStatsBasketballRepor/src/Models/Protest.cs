/*
 * Carries an optional protest signature string; it is null when none is given.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;

public sealed record Protest
{
    public string? Signature { get; init; }
}
