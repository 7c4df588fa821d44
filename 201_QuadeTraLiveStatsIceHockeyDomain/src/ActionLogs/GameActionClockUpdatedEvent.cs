/*
 * Records that the clock time of a game action changed, carrying the action's type with the new
 * clock value as a data-contract event in the IceHockey.Events namespace.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class GameActionClockUpdatedEvent : IceHockeyEvent
    {
        /// <summary>
        /// The empty constructor leaves ActionType at its enum default and GameClock at
        /// TimeSpan.Zero until the setters fill them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GameActionClockUpdatedEvent()
        {
        }

        public GameActionClockUpdatedEvent(ActionType actionType, TimeSpan gameClock)
        {
            ActionType = actionType;
            GameClock = gameClock;
        }

        [DataMember(Name = "actionType")]
        public ActionType ActionType { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }
    }
}
