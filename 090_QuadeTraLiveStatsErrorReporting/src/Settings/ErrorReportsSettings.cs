/*
 * Immutable configuration for error reporting: paths, identity, upload size cap, retry count and
 * interval. Required init properties force every value at construction, and as a record it
 * compares by value.
 */
using System;

using QuadeTra.LiveStats.Core.Versioning;

namespace QuadeTra.LiveStats.ErrorReporting.Settings;

public sealed record ErrorReportsSettings
{
    public required string ApplicationDataDirectory { get; init; }

    public required string Environment { get; init; }

    public required string DeviceName { get; init; }

    public required VersionInformation VersionInformation { get; init; }

    public required int MaxUploadSizeInMegabytes { get; init; }

    public required int MaxRetries { get; init; }

    public required TimeSpan RetryInterval { get; init; }

    public required int SportId { get; init; }

    public required string League { get; init; }

    public required string ApplicationName { get; init; }
}
