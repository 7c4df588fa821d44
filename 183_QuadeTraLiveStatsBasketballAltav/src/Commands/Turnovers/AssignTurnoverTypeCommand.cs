/*
 * Sets the subtype of an existing turnover, identified by its integer turnoverId rather than
 * through GameActionCommand. Both values are fixed at construction and serialized as "turnoverId"
 * and "turnoverType".
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers
{
    [DataContract]
    public class AssignTurnoverTypeCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "turnoverId")]
        public int TurnoverId { get; }
        
        [DataMember(IsRequired = true, Name = "turnoverType")]
        public ActionSubtype TurnoverType { get; }

        public AssignTurnoverTypeCommand(Guid commandId, Guid correlationId, string fixtureId, 
            int turnoverId, ActionSubtype turnoverType) : base(commandId, correlationId, fixtureId)
        {
            TurnoverId = turnoverId;
            TurnoverType = turnoverType;
        }
    }
}
