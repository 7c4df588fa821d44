/*
 * A serializable command with no payload of its own: its command id, correlation id and fixture id
 * are all passed unchanged to the AltavelCommand base.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class CancelMatchDelayCommand : AltavelCommand
    {
        public CancelMatchDelayCommand(Guid commandId, Guid correlationId, string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
