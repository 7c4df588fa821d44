/*
 * Event derived from VolleyballEvent that carries one Guid naming another action, serialized under
 * the data member name linkedActionId.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common
{
    [DataContract]
    public class ActionLinkedWithActionEvent : VolleyballEvent
    {
        /// <summary>
        /// Linked action id
        /// </summary>
        [DataMember(Name = "linkedActionId")]
        public Guid LinkedActionId { get; set; }

        /// <summary>
        /// The parameterless constructor leaves LinkedActionId at its default until it is set
        /// through the public setter.
        /// </summary>
        public ActionLinkedWithActionEvent()
        { }

        public ActionLinkedWithActionEvent(Guid linkedActionId)
        {
            this.LinkedActionId = linkedActionId;
        }
    }
}
