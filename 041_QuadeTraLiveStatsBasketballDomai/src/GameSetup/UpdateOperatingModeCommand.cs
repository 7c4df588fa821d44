/*
 * Command that sets a fixture's operating mode. The operating mode is a required contract member,
 * and the full constructor assigns it after the base identifiers.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdateOperatingModeCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "operatingMode")]
        public OperatingModeInfo OperatingMode { get; set; }

        public UpdateOperatingModeCommand()
        {
        }

        public UpdateOperatingModeCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            OperatingModeInfo operatingMode)
            : base(commandId, correlationId, fixtureId)
        {
            // Stored as given. A null argument is not rejected here.
            OperatingMode = operatingMode;
        }
    }
}
