/*
 * Command that registers a jump ball at a given moment. The moment is expressed as a required UTC
 * timestamp rather than a game clock time.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls
{
    [DataContract]
    public class RegisterJumpBallCommand : AltavelCommand
    {
        /// <summary>
        /// The DateTime is stored as passed. Its Kind is not checked or converted.
        /// </summary>
        [DataMember(IsRequired = true, Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }

        public RegisterJumpBallCommand()
        {
        }

        public RegisterJumpBallCommand(Guid commandId, Guid correlationId, string fixtureId, DateTime actualTimeUtc)
            : base(commandId, correlationId, fixtureId)
        {
            ActualTimeUtc = actualTimeUtc;
        }
    }
}
