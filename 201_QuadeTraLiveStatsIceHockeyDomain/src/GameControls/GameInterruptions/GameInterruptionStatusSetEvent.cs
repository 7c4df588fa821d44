/*
 * Event recording that play was interrupted, with the reason, an optional duration and the game
 * clock at that moment.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.GameInterruptions
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class GameInterruptionStatusSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "gameInterruptionReason")]
        public GameInterruptionReason GameInterruptionReason { get; set; }

        /// <summary>
        /// Nullable: null means no duration was given, which is distinct from TimeSpan.Zero.
        /// </summary>
        [DataMember(Name = "duration")]
        public TimeSpan? Duration { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [ExcludeFromCodeCoverage]
        public GameInterruptionStatusSetEvent()
        {
        }

        /// <summary>
        /// Parameters come as reason, duration, clock. The body assigns them in a different order,
        /// which has no effect because the three assignments are independent.
        /// </summary>
        public GameInterruptionStatusSetEvent(GameInterruptionReason gameInterruptionReason, 
                                              TimeSpan? duration,
                                              TimeSpan gameClock)
        {
            Duration = duration;
            GameInterruptionReason = gameInterruptionReason;
            GameClock = gameClock;
        }
    }
}
