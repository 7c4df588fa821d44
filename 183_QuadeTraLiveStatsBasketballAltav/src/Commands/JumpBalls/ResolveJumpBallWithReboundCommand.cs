/*
 * Resolves a previously registered jump ball situation, given by its id, with a rebound at a UTC
 * time. The player id is the only optional, nullable member and may be null.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls
{
    [DataContract]
    public class ResolveJumpBallWithReboundCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; }

        [DataMember(IsRequired = true, Name = "jumpBallSituationId")]
        public int JumpBallSituationId { get; }

        [DataMember(IsRequired = false, Name = "playerId")]
        public int? PlayerId { get; }
        
        /// <summary>
        /// All three values are stored as passed, and none is validated here, so any situation id
        /// is accepted.
        /// </summary>
        public ResolveJumpBallWithReboundCommand(Guid commandId, Guid correlationId, string fixtureId, DateTime actualTimeUtc, int jumpBallSituationId, int? playerId) : base(commandId, correlationId, fixtureId)
        {
            ActualTimeUtc = actualTimeUtc;
            JumpBallSituationId = jumpBallSituationId;
            PlayerId = playerId;
        }
    }
}
