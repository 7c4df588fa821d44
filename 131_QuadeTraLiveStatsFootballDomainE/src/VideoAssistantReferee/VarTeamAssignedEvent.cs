/*
 * Sets the team of a video review in one workflow step, stamped with UpdateTimeUtc; neither
 * property is set by a constructor argument.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.VideoReviews
{
    [DataContract]
    public class VarTeamAssignedEvent : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "updateTimeUtc")]
        public DateTime UpdateTimeUtc { get; set; }
    }
}
