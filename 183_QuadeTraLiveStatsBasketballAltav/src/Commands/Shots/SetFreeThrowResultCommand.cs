/*
 * Sets the outcome of a recorded free throw, addressed by its integer id, and optionally attaches
 * an assist player id. All three values are stored without checks.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class SetFreeThrowResultCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "freeThrowId")]
        public int FreeThrowId { get; }

        [DataMember(IsRequired = true, Name = "succeeded")]
        public bool Succeeded { get; }

        /// <summary>
        /// This key is optional, so a payload without it leaves the id null.
        /// </summary>
        [DataMember(IsRequired = false, Name = "assistPlayerId")]
        public int? AssistPlayerId { get; }

        public SetFreeThrowResultCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            int freeThrowId,
            bool succeeded,
            int? assistPlayerId)
            : base(commandId, correlationId, fixtureId)
        {
            FreeThrowId = freeThrowId;
            Succeeded = succeeded;
            AssistPlayerId = assistPlayerId;
        }
    }
}
