using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common
{
    /// <summary>
    /// Event raised when an action is linked with a protest
    /// </summary>
    [DataContract]
    public class ActionLinkedWithProtestEvent : VolleyballEvent
    {
        /// <summary>
        /// A record missing this member deserializes as Guid.Empty.
        /// </summary>
        [DataMember(Name = "linkedProtestId")]
        public Guid LinkedProtestId { get; set; }

        public ActionLinkedWithProtestEvent() : base()
        {
        }

        public ActionLinkedWithProtestEvent(Guid linkedProtestId) : base()
        {
            LinkedProtestId = linkedProtestId;
        }
    }
}
