/*
 * Ejection attributes and the EjectionEvent type: the kind of ejection and whether it removed a
 * player or a coach. Both are optional.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Ejections;

public sealed class EjectionAttributes : AttributesBase
{
    public EjectionType? Type { get; set; }
    public ParticipantRole? ParticipantRole { get; set; }
}

public sealed class EjectionEvent : BasketballEvent<EjectionAttributes>;
