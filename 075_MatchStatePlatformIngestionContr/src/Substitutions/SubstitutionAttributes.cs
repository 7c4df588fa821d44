/*
 * Substitution events add no attribute fields; who came in and out can be carried in the
 * envelope's Participants.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Substitutions;

public sealed class SubstitutionAttributes : AttributesBase
{
}

public sealed class SubstitutionEvent : BasketballEvent<SubstitutionAttributes>;
