using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls
{
    /// <summary>
    /// Command used to connect previously registered foul with player
    /// </summary>
    [DataContract]
    public class RegisterFoulOnCommand: AltavelCommand
    {
        /// <summary>
        /// Number of the previously registered foul action
        /// </summary>
        [DataMember(IsRequired = true, Name = "foulActionNo")]
        public int FoulActionNo { get;  }
        
        /// <summary>
        /// Id of player on whom the foul was committed
        /// </summary>
        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        /// <summary>
        /// Refers to the foul by its action number, whereas the other foul commands use FoulId.
        /// </summary>
        public RegisterFoulOnCommand(Guid commandId, Guid correlationId, string fixtureId, int foulActionNo, int playerId) : base(commandId, correlationId, fixtureId)
        {
            FoulActionNo = foulActionNo;
            PlayerId = playerId;
        }
    }
}
