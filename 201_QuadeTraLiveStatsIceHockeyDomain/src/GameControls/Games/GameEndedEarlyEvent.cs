/*
 * Event recording that the game ended early. It sets GameState to Ended through the base class and
 * keeps the clock, a reason and a position before a given action.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Games
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class GameEndedEarlyEvent : GameStateChangedEventBase
    {
        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "reason")]
        public string Reason { get; set; }
        
        [ExcludeFromCodeCoverage]
        public GameEndedEarlyEvent()
        {
        }

        /// <summary>
        /// Unlike GameAbandonedEvent, the previous action id is required. This constructor
        /// therefore always sets ActionRelativePosition, always with Order Before; the reason is
        /// stored as given.
        /// </summary>
        public GameEndedEarlyEvent(Guid previousActionId, TimeSpan gameClock, string reason):base(GameState.Ended)
        {
            GameClock = gameClock;
            Reason = reason;
            ActionRelativePosition = new GameActionRelativePosition
                                     {
                                           GameActionId = previousActionId,
                                           Order = RelativeOrder.Before
                                     };
        }
    }
}
