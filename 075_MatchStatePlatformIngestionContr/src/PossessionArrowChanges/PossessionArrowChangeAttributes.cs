/*
 * Possession arrow change events add no attributes beyond IsCompleted, so all their data lives on
 * the shared event envelope.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.PossessionArrowChanges;

public sealed class PossessionArrowChangeAttributes : AttributesBase
{
}

public sealed class PossessionArrowChangeEvent : BasketballEvent<PossessionArrowChangeAttributes>;
