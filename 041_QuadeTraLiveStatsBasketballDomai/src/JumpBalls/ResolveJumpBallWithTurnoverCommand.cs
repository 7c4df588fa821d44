/*
 * Command that resolves an open jump ball situation with a turnover. It carries the UTC moment,
 * the situation id, the player who lost the ball, the turnover subtype and an optional stealing
 * player. All five members are marked required, and the full constructor assigns them in the same
 * order.
 */
using System;
using System.Runtime.Serialization;


namespace QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls
{
    [DataContract]
    public class ResolveJumpBallWithTurnoverCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }

        [DataMember(IsRequired = true, Name = "jumpBallSituationId")]
        public int JumpBallSituationId { get; set; }

        /// <summary>
        /// Non-nullable: a turnover always names a player here, unlike the nullable rebound player.
        /// </summary>
        [DataMember(IsRequired = true, Name = "turnoverPlayerId")]
        public long TurnoverPlayerId { get; set; }

        [DataMember(IsRequired = true, Name = "turnoverSubtype")]
        public ActionSubtype TurnoverSubtype { get; set; }

        /// <summary>
        /// Required but nullable: the member must be present, but null states that no steal was
        /// credited.
        /// </summary>
        [DataMember(IsRequired = true, Name = "stealPlayerId")]
        public long? StealPlayerId { get; set; }

        public ResolveJumpBallWithTurnoverCommand()
        {
        }

        public ResolveJumpBallWithTurnoverCommand(Guid commandId, Guid correlationId, string fixtureId,
            DateTime actualTimeUtc, int jumpBallSituationId, long turnoverPlayerId,
            ActionSubtype turnoverSubtype, long? stealPlayerId)
            : base(commandId, correlationId, fixtureId)
        {
            ActualTimeUtc = actualTimeUtc;
            JumpBallSituationId = jumpBallSituationId;
            TurnoverPlayerId = turnoverPlayerId;
            TurnoverSubtype = turnoverSubtype;
            StealPlayerId = stealPlayerId;
        }
    }
}
