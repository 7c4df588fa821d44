using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Risks
{
    /// <summary>
    ///     Represents an action risk.
    /// </summary>
    [DataContract]
    public class ActionRisk
    {
        /// <summary>
        ///     Gets or sets the type of the risk.
        /// </summary>
        /// <value>
        ///     The type of the risk.
        /// </value>
        [DataMember(Name = "riskType", IsRequired = true)]
        public ActionRiskType RiskType { get; set; }

        /// <summary>
        ///     Gets or sets the team identifier.
        /// </summary>
        /// <value>
        ///     The team identifier.
        /// </value>
        [DataMember(Name = "teamId", EmitDefaultValue = false)]
        public TeamId TeamId { get; set; }
    }
}
