using QuadeTra.LiveStats.Core;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots
{
    /// <summary>
    /// Used to finish a sequence of free throws
    ///
    /// Do not derive from FibaSinglePeriodCommand<FinishFreeThrowSequenceCommand> because the internal
    /// logic to trigger an automatic rebound based on committing FinishFreeThrowSequenceCommand
    /// violates single period logic. This command will validate the correlation information
    /// </summary>
    [DataContract]
    public class FinishFreeThrowSequenceCommand : FibaCommand
    {
        [DataMember(IsRequired = true, Name = "foulId")]
        public int FoulId { get; set; }

        public FinishFreeThrowSequenceCommand() { }

        public FinishFreeThrowSequenceCommand(Guid commandId, Guid correlationId, string fixtureId, int foulId)
            : base(commandId, correlationId, fixtureId)
        {
            // A foul id of zero or less throws here. Members filled in by the serializer skip this
            // check.
            Guard.ArgumentGreaterThan(foulId, 0, nameof(foulId));

            this.FoulId = foulId;
        }
    }
}
