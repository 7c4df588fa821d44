/*
 * Period transitions carry no extra attributes; the period itself travels in the envelope's Period
 * field.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.PeriodTransitions;

public sealed class PeriodTransitionAttributes : AttributesBase
{
}

public sealed class PeriodTransitionEvent : BasketballEvent<PeriodTransitionAttributes> { }
