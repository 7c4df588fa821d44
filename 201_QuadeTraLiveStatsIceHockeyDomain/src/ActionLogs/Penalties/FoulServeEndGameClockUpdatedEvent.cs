/*
 * Records a new game clock for one foul serve end, identified by its id. Unlike the edited event,
 * it carries no user flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class FoulServeEndGameClockUpdatedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public FoulServeEndGameClockUpdatedEvent()
        {
        }

        /// <summary>
        /// Both values are stored as given. The clock here is not nullable, unlike in the deleted
        /// event, so every instance carries a clock value.
        /// </summary>
        public FoulServeEndGameClockUpdatedEvent(Guid foulServeEndId, TimeSpan gameClock)
        {
            FoulServeEndId = foulServeEndId;
            GameClock = gameClock;
        }

        [DataMember(Name = "foulServeEndId")]
        public Guid FoulServeEndId { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }
    }
}
