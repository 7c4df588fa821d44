/*
 * Holds a fixture id and an optional game setup; the data counts as empty when the setup is null.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

namespace QuadeTra.LiveStats.Basketball.Prematch.Models;

public sealed class PrematchData
{
    public required string FixtureId { get; init; }

    public GameSetup? Setup { get; init; }

    public bool IsEmpty() => Setup is null;
}
