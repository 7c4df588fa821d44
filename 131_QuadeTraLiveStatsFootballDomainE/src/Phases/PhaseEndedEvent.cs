using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event that is triggered when a phase ended is registered.</summary> 
    [DataContract]
    public class PhaseEndedEvent : PhaseActionEvent
    {
        /// <summary>Gets or sets the is clock running.</summary>
        /// <value>The is clock running.</value>
        [Obsolete("Use clock stop event/command to stop the clock.")]
        [DataMember(Name = "isClockRunning")]
        public bool? IsClockRunning { get; set; }
    }
}
