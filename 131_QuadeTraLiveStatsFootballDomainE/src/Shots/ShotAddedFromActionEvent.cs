using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Shots
{
    /// <summary>
    /// A shot added as the result of another action, which CausedByActionId names.
    /// </summary>
    [DataContract]
    public class ShotAddedFromActionEvent : ShotAddedEvent
    {
        [DataMember(Name = "causedByActionId")]
        public int CausedByActionId { get; set; }
    }
}
