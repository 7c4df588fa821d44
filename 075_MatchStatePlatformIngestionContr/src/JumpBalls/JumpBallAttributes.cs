/*
 * Jump balls carry no attributes beyond IsCompleted; participants and competitors sit on the event
 * envelope.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.JumpBalls;

public sealed class JumpBallAttributes : AttributesBase
{
}

public sealed class JumpBallEvent : BasketballEvent<JumpBallAttributes>;
