/*
 * Marks a goal action as deleted, adding no fields to its base.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
    [DataContract]
    public class GoalDeletedEvent : GameActionDeletedEvent
    { }
}
