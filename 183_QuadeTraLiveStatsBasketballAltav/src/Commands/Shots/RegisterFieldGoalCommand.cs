/*
 * Records a new field goal from the clock time, the team, whether it was made and the court
 * location. The shooter is not part of this command; AllocateFieldGoalToPlayerCommand carries the
 * field goal and player ids separately. The constructor guards the clock time and the location
 * before any assignment, and the other values go through unchecked.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class RegisterFieldGoalCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }

        /// <summary>
        /// The serialized key is "wasMade", while the insert and edit shot commands use "succeeded"
        /// for the outcome.
        /// </summary>
        [DataMember(IsRequired = true, Name = "wasMade")]
        public bool WasMade { get; }

        [DataMember(IsRequired = true, Name = "location")]
        public CourtLocationInfo Location { get; }

        public RegisterFieldGoalCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            ClockTime clockTime,
            TeamId teamId,
            bool wasMade,
            CourtLocationInfo location)
            : base(commandId, correlationId, fixtureId)
        {
            // Both guards run before any property is set, so a rejected argument stops
            // construction with nothing assigned here.
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            Guard.ArgumentNotNull(location, nameof(location));

            ClockTime = clockTime;
            // teamId is not passed to a guard.
            TeamId = teamId;
            WasMade = wasMade;
            Location = location;
        }
    }
}
