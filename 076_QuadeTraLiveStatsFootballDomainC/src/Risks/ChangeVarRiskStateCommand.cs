/*
 * Sets the state of a VAR risk for a team; both fields are optional, so missing ones keep their
 * default values.
 */
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Risks
{
    [DataContract]
    public class ChangeVarRiskStateCommand : InGameCommandBase
    {
        [DataMember(Name = "varRiskType")]
        public VarRiskType VarRiskType { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }
    }
}
