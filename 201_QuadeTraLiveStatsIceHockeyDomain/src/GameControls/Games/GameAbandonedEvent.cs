/*
 * Event recording that the game was abandoned. The base constructor fixes GameState to
 * GameAbandoned, and the event also keeps the clock, a free-text reason and an optional position
 * relative to an earlier action.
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
    public class GameAbandonedEvent: GameStateChangedEventBase
    {
        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "reason")]
        public string Reason { get; set; }
        
        [ExcludeFromCodeCoverage]
        public GameAbandonedEvent()
        {
        }

        public GameAbandonedEvent(Guid? previousActionId, TimeSpan gameClock, string reason) : base(GameState.GameAbandoned)
        {
            GameClock = gameClock;
            Reason = reason;
            // If previousActionId is some id X, the position becomes GameActionId X with Order
            // Before. If it is null, ActionRelativePosition is null and readers must handle its
            // absence.
            ActionRelativePosition = previousActionId.HasValue ? new GameActionRelativePosition
            {
                GameActionId = previousActionId.Value,
                Order = RelativeOrder.Before
            } : null;
        }
    }
}
