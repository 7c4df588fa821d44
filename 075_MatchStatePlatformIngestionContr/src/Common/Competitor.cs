/*
 * Team in an event, identified by Id plus a map of external identifiers that starts empty.
 */
using System.Collections.Generic;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Common;

public sealed class Competitor
{
    public string Id { get; set; } = null!;
    public CompetitorType? Type { get; set; }
    public Dictionary<string, string> ExternalIds { get; set; } = [];
}
