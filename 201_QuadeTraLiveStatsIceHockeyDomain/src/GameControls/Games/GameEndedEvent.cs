/*
 * Event recording the end of the game. The base constructor sets GameState to Finishing, whereas
 * GameEndedEarlyEvent records Ended.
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
    public class GameEndedEvent : GameStateChangedEventBase
    {
        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }
        
        [ExcludeFromCodeCoverage]
        public GameEndedEvent()
        {
        }

        /// <summary>
        /// Same as GameEndedEarlyEvent but without a reason. ActionRelativePosition is always
        /// placed Before previousActionId.
        /// </summary>
        public GameEndedEvent(Guid previousActionId, TimeSpan gameClock):base(GameState.Finishing)
        {
            GameClock = gameClock;
            ActionRelativePosition = new GameActionRelativePosition
                                     {
                                           GameActionId = previousActionId,
                                           Order = RelativeOrder.Before
                                     };
        }
    }
}
