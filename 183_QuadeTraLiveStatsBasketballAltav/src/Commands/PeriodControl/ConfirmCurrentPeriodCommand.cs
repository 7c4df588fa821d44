/*
 * A serializable period-control command with no payload of its own; its command id, correlation id
 * and fixture id all go to the AltavelCommand base unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.PeriodControl
{
    [DataContract]
    public class ConfirmCurrentPeriodCommand : AltavelCommand
    {
        public ConfirmCurrentPeriodCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
