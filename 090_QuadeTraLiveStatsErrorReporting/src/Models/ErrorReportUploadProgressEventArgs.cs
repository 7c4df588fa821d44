/*
 * Progress snapshot for one fixture's upload.
 */
using System;

namespace QuadeTra.LiveStats.ErrorReporting.Models;

public sealed class ErrorReportUploadProgressEventArgs : EventArgs
{
    public string? FixtureId { get; init; }

    public long TotalSize { get; init; }

    public long UploadedSize { get; init; }

    /// <summary>
    /// Zero TotalSize yields 0 instead of dividing by zero; 512 of 2048 gives 51200/2048 = 25.
    /// </summary>
    public int UploadedPercentage => this.TotalSize > 0
        ? (int)Math.Round((double)(100L * this.UploadedSize) / this.TotalSize)
        : 0;
}
