/*
 * Early period finish with the same members as the edit event: a required period and a required,
 * nullable TimeSpan game time.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl
{
    [DataContract]
    public sealed class PeriodEarlyFinishedEventDto : PeriodActionEventDto
    {
        [DataMember(Name = "period")]
        public required PeriodInfoDto Period { get; set; }

        [DataMember(Name = "gameTime")]
        public required TimeSpan? GameTime { get; set; }
    }
}
