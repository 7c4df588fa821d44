/*
 * Records whether a logged shot was saved and whether it counts as a team save. WasSaved may be
 * null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Shots
{
    [DataContract]
    public class ShotSaveAssignedEvent : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "wasSaved")]
        public bool? WasSaved { get; set; }

        [DataMember(Name = "isTeamSave")]
        public bool IsTeamSave { get; set; }
    }
}
