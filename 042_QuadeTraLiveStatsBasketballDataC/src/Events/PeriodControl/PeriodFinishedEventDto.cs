/*
 * Period-finish event that carries the inherited nullable action id and the required period
 * description.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl
{
    [DataContract]
    public sealed class PeriodFinishedEventDto : PeriodActionEventDto
    {
        [DataMember(Name = "period")]
        public required PeriodInfoDto Period { get; set; }
    }
}
