/*
 * Settings for report storing: an enable flag, the time limit for each fixture's store, the retry
 * count and the backoff cap.
 */
using System;

namespace QuadeTra.LiveStats.ReportingStorage.Settings;

public record ReportsStorageSettings
{
    public required bool IsReportsStorageEnabled { get; init; }

    public required TimeSpan ReportsStorageTimeout { get; init; }

    public required int MaxRetries { get; init; }

    public required TimeSpan MaxRetryInterval { get; init; }
}
