/*
 * Carries a new operating mode for a fixture as its single required member, alongside the command
 * id, correlation id and fixture id kept by the base command.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdateOperatingModeCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "operatingMode")]
        public OperatingModeInfo OperatingMode { get; }

        public UpdateOperatingModeCommand(Guid commandId, Guid correlationId, string fixtureId, OperatingModeInfo operatingMode) : base(commandId, correlationId, fixtureId)
        {
            OperatingMode = operatingMode;
        }
    }
}
