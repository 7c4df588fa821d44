/*
 * Records a new turnover for a team at a clock reading, with an optional court location. The
 * constructor guards clockTime against null before assigning anything. Location defaults to null
 * and is marked optional in the contract, so callers may leave it out entirely.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers
{
    [DataContract]
    public class RegisterTurnoverCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }
        
        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }

        [DataMember(IsRequired = false, Name = "location")]
        public CourtLocationInfo Location { get; }

        public RegisterTurnoverCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime, 
			TeamId teamId, CourtLocationInfo location = null) 
			: base(commandId, correlationId, fixtureId)
        {
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            ClockTime = clockTime;
            TeamId = teamId;
            Location = location;
        }
    }
}
