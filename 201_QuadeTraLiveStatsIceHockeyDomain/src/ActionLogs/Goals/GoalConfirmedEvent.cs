/*
 * Marks a goal as confirmed: every constructed instance has IsConfirmed = true, and the private
 * setter keeps outside code from changing it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class GoalConfirmedEvent : IceHockeyEvent
    {
        public GoalConfirmedEvent()
        {
            IsConfirmed = true;
        }

        [DataMember(Name = "isConfirmed")]
        public bool IsConfirmed { get; private set; }
    }
}
