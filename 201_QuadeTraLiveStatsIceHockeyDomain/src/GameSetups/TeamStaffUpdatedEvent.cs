/*
 * Event carrying the staff members of both teams.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups
{
    /// <summary>
    /// The contract names no namespace, so DataContractSerializer derives one from the CLR
    /// namespace, unlike the IceHockey.Events namespace named by the other events.
    /// </summary>
    [DataContract]
    public class TeamStaffUpdatedEvent : IceHockeyEvent
    {
        public TeamStaffUpdatedEvent()
        {
        }

        public TeamStaffUpdatedEvent(TeamStaffMember[] teamOneStaff,
            TeamStaffMember[] teamTwoStaff)
        {
            TeamOneStaff = teamOneStaff;
            TeamTwoStaff = teamTwoStaff;
        }

        [DataMember(Name = "teamOneStaff")]
        public TeamStaffMember[] TeamOneStaff { get; set; }

        [DataMember(Name = "teamTwoStaff")]
        public TeamStaffMember[] TeamTwoStaff { get; set; }
    }
}
