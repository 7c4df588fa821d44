using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Risks
{
    /// <summary>
    ///     Indicates that the current state of a VAR risk being taken in the game has changed.
    /// </summary>
    [DataContract]
    public class VarRiskStateChangedEvent : InGameEvent
    {
        /// <summary>
        ///     Gets or sets the type of the VAR risk.
        /// </summary>
        /// <value>
        ///     The type of the VAR risk.
        /// </value>
        [DataMember(Name = "varRiskType")]
        public VarRiskType VarRiskType { get; set; }

        /// <summary>
        ///     Gets or sets the team identifier.
        /// </summary>
        /// <value>
        ///     The team identifier.
        /// </value>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is turned on.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is turned on; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "isTurnedOn")]
        public bool IsTurnedOn { get; set; }
    }
}
