using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Risks
{
    /// <summary>
    ///     Indicates that the current state of risks being taken in the game has changed.
    /// </summary>
    [DataContract]
    public class RiskStateChangedEvent : InGameEvent
    {
        /// <summary>
        ///     Gets or sets the action risks.
        /// </summary>
        /// <value>
        ///     The action risks.
        /// </value>
        [DataMember(Name = "actionRisks")]
        public ActionRisk[] ActionRisks { get; set; }
    }
}
