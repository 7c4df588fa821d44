/*
 * Resolves a jump ball situation, given by its id, with a turnover: one player loses the ball and
 * another steals it, at a caller-supplied UTC time. Both player ids are required and non-nullable.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls
{
    [DataContract]
    public class ResolveJumpBallWithTurnoverCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; }
        
        [DataMember(IsRequired = true, Name = "jumpBallSituationId")]
        public int JumpBallSituationId { get; }

        [DataMember(IsRequired = true, Name = "turnoverPlayerId")]
        public int TurnoverPlayerId { get; }

        [DataMember(IsRequired = true, Name = "stealPlayerId")]
        public int StealPlayerId { get; }

        /// <summary>
        /// The two player ids are adjacent plain ints, so swapping turnoverPlayerId and
        /// stealPlayerId in a positional call compiles and records the turnover against the wrong
        /// player.
        /// </summary>
        public ResolveJumpBallWithTurnoverCommand(Guid commandId, Guid correlationId, string fixtureId, DateTime actualTimeUtc, int jumpBallSituationId, int turnoverPlayerId, int stealPlayerId) : base(commandId, correlationId, fixtureId)
        {
            
            ActualTimeUtc = actualTimeUtc;
            JumpBallSituationId = jumpBallSituationId;
            TurnoverPlayerId = turnoverPlayerId;
            StealPlayerId = stealPlayerId;
        }
    }
}
