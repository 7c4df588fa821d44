/*
 * Event recording that a period was confirmed. The base constructor fixes State to Confirmed, and
 * no other data is carried.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class PeriodConfirmedEvent: PeriodStateChangedEventBase
    {
        public PeriodConfirmedEvent() : base(PeriodState.Confirmed) { }
    }
}
