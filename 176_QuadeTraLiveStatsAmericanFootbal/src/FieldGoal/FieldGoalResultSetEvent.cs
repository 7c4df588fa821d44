/*
 * Event setting the outcome of a field goal to a FieldGoalResult value, serialized under the name
 * result.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.FieldGoal
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class FieldGoalResultSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "result")]
        public FieldGoalResult Result { get; set; }

        /// <summary>
        /// Leaves Result at its type's default until a serializer or setter fills it.
        /// </summary>
        public FieldGoalResultSetEvent()
        {
        }

        public FieldGoalResultSetEvent(FieldGoalResult result)
        {
            Result = result;
        }
    }
}
