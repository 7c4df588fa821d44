/*
 * Records a jump ball by the real-world time supplied by the caller, a required member. The UTC in
 * its name is not enforced: the DateTime is stored as given, with no conversion.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls
{
    [DataContract]
    public class RegisterJumpBallCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; }

        public RegisterJumpBallCommand(Guid commandId, Guid correlationId, string fixtureId, DateTime actualTimeUtc) : base(commandId, correlationId, fixtureId)
        {
            ActualTimeUtc = actualTimeUtc;
        }
    }
}
