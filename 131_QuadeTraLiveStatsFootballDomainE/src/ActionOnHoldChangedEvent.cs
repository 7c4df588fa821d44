using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// An action put on hold or resumed.
    /// </summary>
    [DataContract]
    public class ActionOnHoldChangedEvent : GameActionEvent
    {
        [DataMember(Name = "isOnHold")]
        public bool IsOnHold { get; set; }
    }
}
