/*
 * Turnover attributes and TurnoverEvent: an optional turnover type plus nullable flags for whether
 * a turnover-by participant and a stealer are present.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Turnovers;

public sealed class TurnoverAttributes : AttributesBase
{
    public TurnoverType? Type { get; set; }
    public bool? HasTurnoverBy { get; set; }
    public bool? HasStealer { get; set; }
}

public sealed class TurnoverEvent : BasketballEvent<TurnoverAttributes>;
