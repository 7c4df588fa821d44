/*
 * Event carrying the staff arrays of both teams. Its DataContract gives no Namespace, so
 * DataContractSerializer derives one from the CLR namespace.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract]
    public class TeamStaffUpdatedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "teamOneStaff")]
        public TeamStaffMember[] TeamOneStaff { get; set; }

        [DataMember(Name = "teamTwoStaff")]
        public TeamStaffMember[] TeamTwoStaff { get; set; }

        public TeamStaffUpdatedEvent()
        {
            TeamOneStaff = Array.Empty<TeamStaffMember>();
            TeamTwoStaff = Array.Empty<TeamStaffMember>();
        }

        /// <summary>
        /// Keeps the given arrays by reference with no null check, unlike the parameterless
        /// constructor, which sets empty arrays.
        /// </summary>
        public TeamStaffUpdatedEvent(TeamStaffMember[] teamOneStaff, TeamStaffMember[] teamTwoStaff)
        {
            TeamOneStaff = teamOneStaff;
            TeamTwoStaff = teamTwoStaff;
        }
    }
}
