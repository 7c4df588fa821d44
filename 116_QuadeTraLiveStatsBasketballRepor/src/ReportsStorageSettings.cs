/*
 * Adds a required reports time zone to the shared storage settings record; the private copy
 * constructor carries it across, so record with-expressions keep it.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Basketball.ReportingStorage;

public sealed record ReportsStorageSettings :
    QuadeTra.LiveStats.ReportingStorage.Settings.ReportsStorageSettings
{
    public ReportsStorageSettings()
    {
    }

    [SetsRequiredMembers]
    private ReportsStorageSettings(ReportsStorageSettings original) : base(original)
    {
        ReportsTimeZone = original.ReportsTimeZone;
    }

    public required TimeZoneInfo ReportsTimeZone { get; init; }
}
