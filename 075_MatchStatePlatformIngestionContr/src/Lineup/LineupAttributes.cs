/*
 * Lineup attributes add nothing beyond IsCompleted. LineupParticipant pairs a participant Id with
 * a starter flag.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Lineup;

public sealed class LineupAttributes : AttributesBase
{
}

public sealed class LineupEvent : BasketballEvent<LineupAttributes>;

public sealed class LineupParticipant
{
    public string Id { get; set; } = null!;
    public bool IsStarter { get; set; }
}
