/*
 * Edit of a period's early finish. GameTime here is a plain nullable TimeSpan that must be written
 * but may be null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl
{
    [DataContract]
    public sealed class PeriodEarlyFinishEditedEventDto : PeriodActionEventDto
    {
        [DataMember(Name = "period")]
        public required PeriodInfoDto Period { get; set; }

        [DataMember(Name = "gameTime")]
        public required TimeSpan? GameTime { get; set; }
    }
}
