/*
 * Event data with a fixture id, a storage status and an optional message.
 */
using QuadeTra.LiveStats.ReportingStorage.Settings;

namespace QuadeTra.LiveStats.ReportingStorage.Models;

public sealed class ReportStorageStateEventArgs : EventArgs
{
    /// <summary>
    /// Marked required, so every instance must set it when created.
    /// </summary>
    public required string FixtureId { get; init; }

    public ReportStorageStatus Status { get; init; }

    public string? Message { get; init; }
}
