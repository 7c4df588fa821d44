/*
 * Records the deletion of a foul-serve start, identified by its id, with an optional period and
 * game clock.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class FoulServeStartDeletedEvent : IceHockeyEvent
    {
        /// <summary>
        /// PeriodId and GameClock start as null, and the id-taking constructor chains here. A
        /// deletion therefore carries no period or clock unless they are set afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public FoulServeStartDeletedEvent()
        {
            PeriodId = null;
            GameClock = null;
        }

        public FoulServeStartDeletedEvent(Guid foulServeStartId) : this()
        {
            FoulServeStartId = foulServeStartId;
        }

        [DataMember(Name = "foulServeStartId")]
        public Guid FoulServeStartId { get; set; }

        [DataMember(Name = "periodId")]
        public Guid? PeriodId { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan? GameClock { get; set; }
    }
}
