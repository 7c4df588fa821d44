/*
 * A serializable command with no payload of its own; the command id, correlation id and fixture id
 * are all handed to the AltavelCommand base.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class ProtestMatchResultCommand : AltavelCommand
    {
        public ProtestMatchResultCommand(Guid commandId, Guid correlationId, string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
