/*
 * Sport, league and application used to list release notes, plus the version used when only the
 * current notes are requested.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace QuadeTra.LiveStats.Api.Settings;

public sealed record ReleaseNotesSettings
{
    public required int SportId { get; init; }
    public required string League { get; init; }
    public required int ApplicationId { get; init; }

    public required Version Version { get; init; }
}
