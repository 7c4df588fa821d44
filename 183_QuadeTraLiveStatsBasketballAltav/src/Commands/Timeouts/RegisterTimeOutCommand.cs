/*
 * Records a new timeout with a clock reading, a subtype and a team. Only clockTime is guarded
 * against null, and it is checked before any property is set.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Timeouts
{
    [DataContract]
    public class RegisterTimeOutCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }
        
        [DataMember(IsRequired = true, Name = "team")]
        public TeamId Team { get; }
        
        [DataMember(IsRequired = true, Name = "subtype")]
        public ActionSubtype Subtype { get; }

        /// <summary>
        /// The constructor takes subtype before team, the reverse of the order its properties and
        /// InsertTimeOutCommand use, so positional calls must follow this signature.
        /// </summary>
        public RegisterTimeOutCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime, 
            ActionSubtype subtype, TeamId team) 
            : base(commandId, correlationId, fixtureId)
        {
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            ClockTime = clockTime;
            Subtype = subtype;
            Team = team;
        }
    }
}
