/*
 * Event recording that a game action was cancelled and deleted. It carries only the ActionType of
 * the removed action, serialized as actionType in the IceHockey.Events contract namespace.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.Common
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class GameActionCancelledAndDeletedEvent : IceHockeyEvent
    {
        /// <summary>
        /// Leaves ActionType at its enum default and is excluded from coverage measurement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GameActionCancelledAndDeletedEvent()
        {
        }

        public GameActionCancelledAndDeletedEvent(ActionType actionType)
        {
            ActionType = actionType;
        }

        [DataMember(Name = "actionType")]
        public ActionType ActionType { get; set; }
    }
}
