/*
 * Command that resolves an open jump ball situation with a rebound. It carries the UTC moment, the
 * situation id and optionally the rebounding player.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls
{
    [DataContract]
    public class ResolveJumpBallWithReboundCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }

        [DataMember(IsRequired = true, Name = "jumpBallSituationId")]
        public int JumpBallSituationId { get; set; }

        /// <summary>
        /// Nullable and optional. Null means the rebound is not tied to a player, for example one
        /// credited to a team.
        /// </summary>
        [DataMember(IsRequired = false, Name = "playerId")]
        public long? PlayerId { get; set; }

        public ResolveJumpBallWithReboundCommand()
        {
        }

        public ResolveJumpBallWithReboundCommand(Guid commandId, Guid correlationId, string fixtureId,
            DateTime actualTimeUtc, int jumpBallSituationId, long? playerId)
            : base(commandId, correlationId, fixtureId)
        {
            ActualTimeUtc = actualTimeUtc;
            JumpBallSituationId = jumpBallSituationId;
            PlayerId = playerId;
        }
    }
}
