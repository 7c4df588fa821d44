/*
 * Carries a new attendance figure as a serializable event under the wire name "attendance"; the
 * parameterless constructor leaves it at 0.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class AttendanceUpdatedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "attendance")]
        public int Attendance { get; set; }

        public AttendanceUpdatedEvent()
        {
        }

        public AttendanceUpdatedEvent(int attendance)
        {
            Attendance = attendance;
        }
    }
}
