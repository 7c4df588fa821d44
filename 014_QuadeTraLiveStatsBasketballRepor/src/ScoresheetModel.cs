/*
 * Gathers everything a scoresheet is built from: game information, teams, officials, protest,
 * game-end flags, configuration, time zone and font data.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Configuration;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Team;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet;

public sealed class ScoresheetModel
{
    public required GameInformation GameInformation { get; init; }

    public DateTime? LastEndedPeriodUtcTimeStamp { get; init; }

    public bool IsGameEnded { get; init; }

    public bool IsGameCompleted { get; init; }

    public required Team HomeTeam { get; init; }

    public required Team AwayTeam { get; init; }

    public required Official[] Officials { get; init; }

    /// <summary>
    /// Created with the model and get-only, so it can only be changed in place, never replaced.
    /// </summary>
    public Configuration Configuration { get; } = new();

    /// <summary>
    /// This and FontBase64 start null despite their non-nullable types, so assign both before they
    /// are read.
    /// </summary>
    public TimeZoneInfo TimeZone { get; set; } = null!;

    public string FontBase64 { get; set; } = null!;

    public required Protest Protest { get; init; }
}
