/*
 * Field goal confirmation event that adds no members to GameActionConfirmedEvent and only gives it
 * its own serialized contract type.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.FieldGoal
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class FieldGoalConfirmedEvent: GameActionConfirmedEvent
    {
    }
}
