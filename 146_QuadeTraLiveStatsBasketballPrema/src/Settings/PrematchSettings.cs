/*
 * Settings record with a required sport id and league, and an optional application id.
 */
namespace QuadeTra.LiveStats.Basketball.Prematch.Settings;

public sealed record PrematchSettings
{
    public required int SportId { get; init; }
    public required string League { get; init; }
    public int? ApplicationId { get; init; }
}
