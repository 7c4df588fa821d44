using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls
{
    /// <summary>
    /// Command used to set the foul type or change the already registered one.
    /// </summary>
    [DataContract]
    public class AssignFoulTypeCommand: AltavelCommand
    {
        /// <summary>
        /// Id of previously registered foul
        /// </summary>
        [DataMember(IsRequired = true, Name = "foulId")]
        public int FoulId { get; }

        /// <summary>
        /// Type of foul which has been awarded
        /// </summary>
        [DataMember(IsRequired = true, Name = "foulType")]
        public ActionSubtype FoulType { get; }
        
        /// <summary>
        /// The foul type is an ActionSubtype, the same enum used for jump ball reasons. The
        /// constructor does not check that the value is a foul kind.
        /// </summary>
        public AssignFoulTypeCommand(Guid commandId, Guid correlationId, string fixtureId, int foulId, ActionSubtype foulType) : base(commandId, correlationId, fixtureId)
        {
            FoulId = foulId;
            FoulType = foulType;
        }
    }
}
