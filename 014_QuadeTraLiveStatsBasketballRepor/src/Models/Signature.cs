/*
 * Pairs a signature type with its data string; both must be supplied when the record is created.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;

public sealed record Signature
{
    public required SignatureTypeDto Type { get; init; }

    public required string Data { get; init; }
}
