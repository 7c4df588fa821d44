/*
 * Abstract base for period events. Its only constructor takes a PeriodState, so every subclass
 * must supply one, and the value is serialized as state.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public abstract class PeriodStateChangedEventBase: IceHockeyEvent
    {
        protected PeriodStateChangedEventBase(PeriodState periodState)
        {
            State = periodState;
        }

        [DataMember(Name = "state")]
        public PeriodState State { get; set; }
    }
}
