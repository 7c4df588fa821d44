/*
 * Challenge attributes and the ChallengeEvent type that binds them to the event envelope. All
 * three fields are nullable, so each may be absent.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Challenges;

public sealed class ChallengeAttributes : AttributesBase
{
    public ChallengeReason? Reason { get; set; }
    public ChallengeType? Type { get; set; }
    public ChallengeOutcome? Outcome { get; set; }
}

public sealed class ChallengeEvent : BasketballEvent<ChallengeAttributes>;
