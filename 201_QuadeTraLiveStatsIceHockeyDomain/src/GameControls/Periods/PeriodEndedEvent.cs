/*
 * Event recording that a period ended, with the game clock and a position placed before a given
 * action.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class PeriodEndedEvent : PeriodStateChangedEventBase
    {
        /// <summary>
        /// Sets State to Ended. The other constructor chains here, so the state is Ended whichever
        /// constructor is used.
        /// </summary>
        public PeriodEndedEvent() : base(PeriodState.Ended) { }

        /// <summary>
        /// ActionRelativePosition is always built with Order Before previousActionId. The
        /// parameterless path leaves it null.
        /// </summary>
        public PeriodEndedEvent(TimeSpan gameClock, Guid previousActionId) : this()
        {
            GameClock = gameClock;
            ActionRelativePosition = new GameActionRelativePosition
            {
                GameActionId = previousActionId,
                Order = RelativeOrder.Before
            };
        }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }
    }
}
