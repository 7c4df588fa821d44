/*
 * Carries the new upload status for the given fixture.
 */
using System;

namespace QuadeTra.LiveStats.ErrorReporting.Models;

public sealed class ErrorReportUploadStateEventArgs : EventArgs
{
    public string? FixtureId { get; init; }

    public ErrorReportUploadStatus UploadStatus { get; init; }
}
