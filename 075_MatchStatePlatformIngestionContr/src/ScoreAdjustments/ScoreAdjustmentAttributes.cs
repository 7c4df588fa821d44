/*
 * Score adjustment attributes and event. Points is a plain int, so an unset adjustment reads as 0,
 * and it can hold negative values.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.ScoreAdjustments;

public sealed class ScoreAdjustmentAttributes : AttributesBase
{
    public int Points { get; set; }
}

public sealed class ScoreAdjustmentEvent : BasketballEvent<ScoreAdjustmentAttributes>;
