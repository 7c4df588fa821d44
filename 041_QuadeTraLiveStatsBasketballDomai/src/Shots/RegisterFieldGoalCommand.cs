/*
 * Represents the registration of a field goal attempt, with clock time, team, result and court
 * location added to the base ids.
 */
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots
{
    [DataContract]
    public sealed class RegisterFieldGoalCommand : FibaCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(IsRequired = true, Name = "wasMade")]
        public bool WasMade { get; set; }

        [DataMember(IsRequired = true, Name = "location")]
        public CourtLocationInfo Location { get; set; }

        /// <summary>
        /// Deserialization or this constructor bypasses the guards in the other constructor, so
        /// instances built this way are not checked for null values.
        /// </summary>
        public RegisterFieldGoalCommand() { }

        public RegisterFieldGoalCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime, TeamId teamId, bool wasMade, CourtLocationInfo location)
            : base(commandId, correlationId, fixtureId)
        {
            // Both guards run before any assignment. teamId and wasMade get no check.
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            Guard.ArgumentNotNull(location, nameof(location));

            this.ClockTime = clockTime;
            this.TeamId = teamId;
            this.WasMade = wasMade;
            this.Location = location;
        }
    }
}
