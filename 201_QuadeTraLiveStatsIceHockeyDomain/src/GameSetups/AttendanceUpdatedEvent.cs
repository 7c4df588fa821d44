/*
 * Event recording an updated attendance figure for the game.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class AttendanceUpdatedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public AttendanceUpdatedEvent()
        {
        }

        /// <summary>
        /// Stored without checks, so zero or a negative count is accepted as given.
        /// </summary>
        public AttendanceUpdatedEvent(int attendance)
        {
            Attendance = attendance;
        }

        [DataMember(Name = "attendance")]
        public int Attendance { get; set; }
    }
}
