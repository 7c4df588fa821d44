/*
 * Marks a logged action as confirmed, with the UTC time of the confirmation.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    [DataContract]
    public class GameActionConfirmedEvent : GameActionEvent
    {
        [DataMember(Name = "confirmedAtUtc")]
        public DateTime ConfirmedAtUtc { get; set; }
    }
}
