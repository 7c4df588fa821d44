/*
 * Period setup event: the inherited nullable action id and the required period being set up.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl
{
    [DataContract]
    public sealed class PeriodSetupEventDto : PeriodActionEventDto
    {
        [DataMember(Name = "period")]
        public required PeriodInfoDto Period { get; set; }
    }
}
