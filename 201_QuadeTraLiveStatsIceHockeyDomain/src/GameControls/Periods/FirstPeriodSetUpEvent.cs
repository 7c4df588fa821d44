/*
 * Event setting up the opening period, always with sequence number 1, period number 1, type
 * Regulation and State NotCreated from the base class.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class FirstPeriodSetUpEvent : PeriodSetUpEventBase
    {
        public FirstPeriodSetUpEvent() : base(1, 1, PeriodType.Regulation) { }
    }
}
