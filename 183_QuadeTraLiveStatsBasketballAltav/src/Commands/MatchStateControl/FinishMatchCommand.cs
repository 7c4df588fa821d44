/*
 * A serializable command with no payload of its own: the command id, correlation id and fixture id
 * go straight to the AltavelCommand base.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class FinishMatchCommand : AltavelCommand
    {
        public FinishMatchCommand(Guid commandId, Guid correlationId, string fixtureId) : base(commandId, correlationId, fixtureId)
        {
            
        }
    }
}
