/*
 * Links a VarRiskType to the TeamId it concerns; both fields are required when serialized.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class VarRiskStatus
    {
        [DataMember(Name = "varRiskType", IsRequired = true)]
        public VarRiskType VarRiskType { get; set; }
        
        [DataMember(Name = "teamId", IsRequired = true)]
        public TeamId TeamId { get; set; }
    }
}
