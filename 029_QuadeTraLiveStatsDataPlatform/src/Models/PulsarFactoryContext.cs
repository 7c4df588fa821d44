/*
 * Base record carrying an optional fixture id and a UseSingleClient flag, which defaults to false.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models;

public record PulsarFactoryContext
{
    public string? FixtureId { get; init; }
    public bool UseSingleClient { get; init; }
}
