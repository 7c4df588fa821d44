/*
 * Holds the fixture id, name format and signatures used to build a scoresheet.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet;

public sealed record ScoresheetContext
{
    public required string FixtureId { get; init; }

    public required NamesFormat NamesFormat { get; init; }

    /// <summary>
    /// Empty rather than null by default, and replaceable after creation.
    /// </summary>
    public Signature[] Signatures { get; set; } = Array.Empty<Signature>();
}
