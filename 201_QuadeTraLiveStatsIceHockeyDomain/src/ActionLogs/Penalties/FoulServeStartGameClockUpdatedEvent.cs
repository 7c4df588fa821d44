/*
 * Moves a foul-serve start to a new game clock, naming the start by id. It derives directly from
 * IceHockeyEvent rather than from the inserted/edited base, so it carries no user flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class FoulServeStartGameClockUpdatedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public FoulServeStartGameClockUpdatedEvent()
        {
        }

        /// <summary>
        /// Both values are stored as given, and the parameterless constructor leaves GameClock at
        /// TimeSpan.Zero.
        /// </summary>
        public FoulServeStartGameClockUpdatedEvent(Guid foulServeStartId, TimeSpan gameClock)
        {
            FoulServeStartId = foulServeStartId;
            GameClock = gameClock;
        }

        [DataMember(Name = "foulServeStartId")]
        public Guid FoulServeStartId { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }
    }
}
