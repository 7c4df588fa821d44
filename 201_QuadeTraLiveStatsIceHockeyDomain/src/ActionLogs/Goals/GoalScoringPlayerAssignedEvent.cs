/*
 * Assigns the scoring player of a goal. The id is nullable, so passing null records a goal with no
 * scorer assigned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class GoalScoringPlayerAssignedEvent : IceHockeyEvent
    {
        /// <summary>
        /// Serialized as playerId, not under the property's own name.
        /// </summary>
        [DataMember(Name = "playerId")]
        public Guid? ScoringPlayerId { get; set; }

        [ExcludeFromCodeCoverage]
        public GoalScoringPlayerAssignedEvent()
        {
        }

        public GoalScoringPlayerAssignedEvent(Guid? playerId)
        {
            ScoringPlayerId = playerId;
        }
    }
}
