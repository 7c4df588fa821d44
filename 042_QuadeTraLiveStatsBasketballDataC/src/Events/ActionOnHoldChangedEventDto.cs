/*
 * Reports that one game action, named by the inherited fixture and action ids, was put on or taken
 * off hold.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events
{
    [DataContract]
    public sealed class ActionOnHoldChangedEventDto : GameActionEventDto
    {
        [DataMember(Name = "isOnHold")]
        public bool IsOnHold { get; set; }
    }
}
