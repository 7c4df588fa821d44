/*
 * Event derived from VolleyballEvent that carries one ActionType enum value, serialized under the
 * data member name actionType.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common
{
    [DataContract]
    public class CourtSideChangedEvent : VolleyballEvent
    {
        /// <summary>
        /// Action type as enum
        /// </summary>
        [DataMember(Name = "actionType")]
        public ActionType ActionType { get; set; }

        /// <summary>
        /// The parameterless constructor leaves ActionType at the enum's default value until it is
        /// assigned.
        /// </summary>
        public CourtSideChangedEvent()
        { }

        public CourtSideChangedEvent(ActionType actionType)
        {
            this.ActionType = actionType;
        }
    }
}
