using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots
{
    /// <summary>
    /// Adds a rebound to a shot that has already been recorded.
    /// </summary>
    [DataContract]
    public sealed class RegisterReboundCommand : FibaCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        //It is FIBA ShotActionNo that identifies a shot
        [DataMember(IsRequired = true, Name = "shotId")]
        public int ShotId { get; set; }

        [DataMember(IsRequired = true, Name = "team")]
        public TeamId Team { get; set; }

        //playerId may be null if an unknown team rebound is detected
        [DataMember(IsRequired = false, Name = "playerId")]
        public long? PlayerId { get; set; }

        //mark a rebound as deadball
        [DataMember(IsRequired = false, Name = "isDeadBall")]
        public bool IsDeadBall { get; set; }

        public RegisterReboundCommand() { }

        /// <summary>
        /// This constructor sets only the base ids. ClockTime, ShotId and Team must be assigned
        /// afterwards, or else ClockTime stays null.
        /// </summary>
        public RegisterReboundCommand(Guid commandId, Guid correlationId, string fixtureId) : base(commandId, correlationId, fixtureId)
        { }
    }
}
