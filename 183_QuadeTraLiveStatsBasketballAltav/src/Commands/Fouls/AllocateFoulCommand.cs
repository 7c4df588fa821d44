using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls
{
    /// <summary>
    /// Command used to allocate or update foul to player
    /// </summary>
    [DataContract]
    public class AllocateFoulCommand: AltavelCommand
    {
        /// <summary>
        /// Id of foul action 
        /// </summary>
        [DataMember(IsRequired = true, Name = "foulId")]
        public int FoulId { get; }
        
        /// <summary>
        /// Id of player whom foul should be allocated 
        /// </summary>
        [DataMember(IsRequired = true, Name = "playerId")]
        public int? PlayerId { get; }

        /// <summary>
        /// PlayerId is nullable even though it is marked required, so the member must be present
        /// but its value may be null.
        /// </summary>
        public AllocateFoulCommand(Guid commandId, Guid correlationId, string fixtureId, int foulId, int? playerId) : base(commandId, correlationId, fixtureId)
        {
            // The foul must already exist. This command only refers to it by FoulId.
            FoulId = foulId;
            PlayerId = playerId;
        }
    }
}
