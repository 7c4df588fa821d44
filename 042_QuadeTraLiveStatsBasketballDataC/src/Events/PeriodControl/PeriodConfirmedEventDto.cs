/*
 * Period confirmation event: the inherited action id plus the required period description.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl
{
    [DataContract]
    public sealed class PeriodConfirmedEventDto : PeriodActionEventDto
    {
        [DataMember(Name = "period")]
        public required PeriodInfoDto Period { get; set; }
    }
}
