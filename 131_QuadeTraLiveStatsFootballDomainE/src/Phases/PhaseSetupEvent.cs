using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>The current game phase setup.</summary> 
    [DataContract]
    public class PhaseSetupEvent : PhaseActionEvent
    {
        /// <summary>Gets or sets the phase length.</summary>
        /// <value>The phase length.</value>
        [DataMember(Name = "phaseLength")]
        public TimeSpan PhaseLength { get; set; }
    }
}
