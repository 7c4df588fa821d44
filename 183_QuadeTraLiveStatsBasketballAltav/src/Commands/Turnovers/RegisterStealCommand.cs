/*
 * Links a stealing player to a turnover given by its action number. Both are plain ints, so unlike
 * the turnover commands the player id is always supplied and never null.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers
{
	[DataContract]
    public class RegisterStealCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "turnoverActionNo")]
        public int TurnoverActionNo { get; }
        
        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        public RegisterStealCommand(Guid commandId, Guid correlationId, string fixtureId, 
            int turnoverActionNo, int playerId) : base(commandId, correlationId, fixtureId)
        {
            TurnoverActionNo = turnoverActionNo;
            PlayerId = playerId;
        }
    }
}
