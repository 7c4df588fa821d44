/*
 * Event recording where a missed field goal kick went, as a GoalKickArea serialized under
 * goalKickArea.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.FieldGoal
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class MissedFieldGoalKickAreaSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// Nullable, so the area can be absent; the parameterless constructor leaves it null.
        /// </summary>
        [DataMember(Name="goalKickArea")]
        public GoalKickArea? GoalKickArea { get; set;}

        public MissedFieldGoalKickAreaSetEvent()
        {
        }

        public MissedFieldGoalKickAreaSetEvent(GoalKickArea? goalKickArea)
        {
            GoalKickArea = goalKickArea;
        }
    }
}
