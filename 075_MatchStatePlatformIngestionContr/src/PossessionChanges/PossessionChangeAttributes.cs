/*
 * Possession change events add no attribute fields; everything else is on the BasketballEvent
 * envelope.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.PossessionChanges;

public sealed class PossessionChangeAttributes : AttributesBase
{
}

public sealed class PossessionChangeEvent : BasketballEvent<PossessionChangeAttributes>;
