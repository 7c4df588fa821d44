/*
 * Toggles an action risk; the risk type is required, while the team is optional and keeps its
 * default value when absent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Risks
{
    [DataContract]
    public class ToggleActionRiskCommand : InGameCommandBase
    {
        [DataMember(Name = "riskType", IsRequired = true)]
        public ActionRiskType RiskType { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }
    }
}
