/*
 * Immutable game header data: number, place, competition and scheduled UTC time, which must be set
 * but may be null.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;

public sealed record GameInformation
{
    public required string Number { get; init; }

    public required DateTime? ScheduledOnUtc { get; init; }

    public required string Place { get; init; }

    public required string Competition { get; init; }
}
