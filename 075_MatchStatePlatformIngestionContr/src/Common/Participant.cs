using System.Collections.Generic;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Common;

/// <summary>
/// Person involved in an event, with a role given by Type and an optional CompetitorId linking them
/// to a team.
/// </summary>
public sealed class Participant
{
    public string? CompetitorId { get; set; }
    public string? Id { get; set; }
    public ParticipantType Type { get; set; }
    public Dictionary<string, string> ExternalIds { get; set; } = [];
}
