using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots
{
    //first freethrow event commit
    [DataContract]
    public class SetFreeThrowResultCommand : FibaCommand
    {
        /// <summary>
        /// This is the id of a free throw action that already exists. Only its result and assist
        /// are changed.
        /// </summary>
        [DataMember(IsRequired = true, Name = "freeThrowId")]
        public int FreeThrowId { get; set; }

        [DataMember(IsRequired = true, Name = "succeeded")]
        public bool Succeeded { get; set; }

        //FIBA does not track free throw assists overall, 
        //however some countries track this information and thus it is worth tracking it.
        [DataMember(IsRequired = false, Name = "assistPlayerId")]
        public long? AssistPlayerId { get; set; }

        public SetFreeThrowResultCommand() { }

        /// <summary>
        /// The ids are not validated here.
        /// </summary>
        public SetFreeThrowResultCommand(Guid commandId, Guid correlationId, string fixtureId, int freeThrowId, bool succeeded, long? assistPlayerId)
            : base(commandId, correlationId, fixtureId)
        {
            this.FreeThrowId = freeThrowId;
            this.Succeeded = succeeded;
            this.AssistPlayerId = assistPlayerId;
        }
    }
}
