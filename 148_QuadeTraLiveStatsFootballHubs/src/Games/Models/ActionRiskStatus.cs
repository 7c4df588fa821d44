/*
 * Data contracts for risk signals. A status holds one state per risk type and team, plus a
 * separate VAR risk status. GetVarRisk picks the video-review entry out of that array.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class ActionRiskState
    {
        [DataMember(Name = "actionRiskType", IsRequired = true)]
        public ActionRiskType ActionRiskType { get; set; }

        [DataMember(Name = "teamId", IsRequired = true)]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "isSignaled", IsRequired = true)]
        public bool IsSignaled { get; set; }
    }

    [DataContract]
    public class ActionRiskStatus
    {
        [DataMember(Name = "risks", IsRequired = true)]
        public ActionRiskState[] Risks { get; set; }

        [DataMember(Name = "varRiskStatus", IsRequired = true)]
        public VarRiskStatus VarRiskStatus { get; set; }

        public ActionRiskState GetVarRisk()
        {
            // If several VideoReview entries exist, the first is returned. First throws
            // InvalidOperationException when none is present.
            return Risks.First(r => r.ActionRiskType == ActionRiskType.VideoReview);
        }
    }
}
