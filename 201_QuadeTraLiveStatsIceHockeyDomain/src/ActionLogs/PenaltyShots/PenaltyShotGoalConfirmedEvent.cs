/*
 * Marks a penalty shot goal as confirmed. The constructor sets the flag to true, and only the
 * public setter can change it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyShotGoalConfirmedEvent : IceHockeyEvent
    {
        public PenaltyShotGoalConfirmedEvent()
        {
            IsGoalConfirmed = true;
        }

        [DataMember (Name = "isGoalConfirmed")]
        public bool IsGoalConfirmed { get; set; }
    }
}
