/*
 * Event carrying a single flag that turns trading support on or off.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases;

[DataContract]
public class TradingSupportChangedEvent : Event
{
    [DataMember(Name = "isTradingSupportEnabled")]
    public bool IsTradingSupportEnabled { get; set; }
}
