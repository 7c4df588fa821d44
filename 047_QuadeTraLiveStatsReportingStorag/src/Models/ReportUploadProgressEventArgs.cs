/*
 * Event data for upload progress: total and uploaded byte counts plus a derived percentage.
 */
namespace QuadeTra.LiveStats.ReportingStorage.Models;

public sealed class ReportUploadProgressEventArgs : EventArgs
{
    public required string FixtureId { get; init; }

    public long TotalSize { get; init; }

    public long UploadedSize { get; init; }

    /// <summary>
    /// For example, 512 of 2048 gives 25; a TotalSize of zero or less gives 0 instead of dividing.
    /// </summary>
    public int UploadedPercentage => TotalSize > 0
        ? (int)Math.Round((double)(100 * UploadedSize) / TotalSize)
        : 0;
}
