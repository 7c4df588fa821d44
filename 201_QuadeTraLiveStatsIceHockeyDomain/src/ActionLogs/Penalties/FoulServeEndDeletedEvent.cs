/*
 * Records the removal of a foul serve end, identified only by its id.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class FoulServeEndDeletedEvent : IceHockeyEvent
    {
        /// <summary>
        /// Sets period and clock to null and the served flag to false. A deleted serve end
        /// therefore carries no period and no time and counts as not served, the opposite of the
        /// ended event's true flag. The id constructor chains here, so it gets the same values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public FoulServeEndDeletedEvent()
        {
            PeriodId = default;
            GameClock = default;
            HasBeenServed = false;
        }

        public FoulServeEndDeletedEvent(Guid foulServeEndId)
            : this()
        {
            FoulServeEndId = foulServeEndId;
        }

        [DataMember(Name = "foulServeEndId")]
        public Guid FoulServeEndId { get; set; }

        [DataMember(Name = "periodId")]
        public Guid? PeriodId { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan? GameClock { get; set; }

        [DataMember(Name = "hasBeenServed")]
        public bool HasBeenServed { get; set; }

    }
}
