/*
 * Records a new foul for a team at a clock time with a foul type; the committing player is not
 * part of this command, and court location is optional.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls
{
    [DataContract]
    public class RegisterFoulCommand: AltavelCommand
    {
        [DataMember(IsRequired = false, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }
        
        [DataMember(IsRequired = false, Name = "location")]
        public CourtLocationInfo Location { get;  }
        
        [DataMember(IsRequired = true, Name = "foulType")]
        public ActionSubtype FoulType { get; }

        /// <summary>
        /// location defaults to null, so callers may leave it out; it is the only parameter with a
        /// default, and clockTime must still be passed even though it is optional on the wire.
        /// </summary>
        public RegisterFoulCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime, TeamId teamId, ActionSubtype foulType, CourtLocationInfo location = null) : base(commandId, correlationId, fixtureId)
        {
            ClockTime = clockTime;
            TeamId = teamId;
            Location = location;
            FoulType = foulType;
        }
    }
}
