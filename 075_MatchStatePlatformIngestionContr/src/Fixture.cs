/*
 * The match an event belongs to, with its own Id and external identifier map. BasketballEvent also
 * carries FixtureId as a separate string.
 */
using System.Collections.Generic;

namespace MatchState.Platform.Ingestion.Contracts.Basketball;

public sealed class Fixture
{
    public string Id { get; set; } = null!;
    public Dictionary<string, string> ExternalIds { get; set; } = [];
}
