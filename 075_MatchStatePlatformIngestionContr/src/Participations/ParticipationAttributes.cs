/*
 * Participation events carry no attributes of their own beyond IsCompleted from AttributesBase.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Participations;

public sealed class ParticipationAttributes : AttributesBase
{
}

public sealed class ParticipationEvent : BasketballEvent<ParticipationAttributes>;
