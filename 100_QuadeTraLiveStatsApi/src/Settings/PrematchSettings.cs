/*
 * Sport id, league name and application id, all required, for prematch settings.
 */
using System.ComponentModel.DataAnnotations;

namespace QuadeTra.LiveStats.Api.Settings;

public sealed record PrematchSettings
{
    public required int SportId { get; init; }
    public required string League { get; init; }
    public required int ApplicationId { get; init; }
}
