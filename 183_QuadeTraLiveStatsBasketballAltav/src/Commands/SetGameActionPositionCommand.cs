/*
 * Sets a court location for one action, named by an "actionNo" integer rather than the
 * GameActionId that GameActionCommand subclasses use. The type derives from AltavelCommand
 * directly.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    [DataContract]
    public class SetGameActionPositionCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "actionNo")]
        public int ActionNo { get; }
        
        [DataMember(IsRequired = true, Name = "location")]
        public CourtLocationInfo Location { get; }

        /// <summary>
        /// The location is stored without a null check.
        /// </summary>
        public SetGameActionPositionCommand(Guid commandId, Guid correlationId, string fixtureId, int actionNo, CourtLocationInfo location) 
            : base(commandId, correlationId, fixtureId)
        {
            ActionNo = actionNo;
            Location = location;
        }
    }
}
