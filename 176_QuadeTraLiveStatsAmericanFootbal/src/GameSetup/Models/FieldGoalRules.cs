/*
 * Serializable field-goal settings that hold a single integer, Points, sent as "points".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class FieldGoalRules
    {
        [DataMember(Name = "points")]
        public int Points { get; set; }
    }
}
