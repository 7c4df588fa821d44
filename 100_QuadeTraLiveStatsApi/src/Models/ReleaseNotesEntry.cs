/*
 * One release-notes result for callers. IsSuccess is true only when content was fetched.
 */
using QuadeTra.LiveStats.ReleaseNotes.Contracts.V1;

namespace QuadeTra.LiveStats.Api.Models;

public sealed record ReleaseNotesEntry
{
    public bool IsSuccess { get; init; }
    public string? Title { get; init; }
    public string? Content { get; init; }
    public string? Version { get; init; }
}
