using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules
{
    /// <summary>
    /// Allowed range of team staff for one member type, as OfficialsCardinality is for officials.
    /// </summary>
    [DataContract]
    public class TeamStaffCardinality
    {
        public TeamStaffCardinality(TeamMemberTypeDto teamMemberType, int min, int max)
        {
            TeamMemberType = teamMemberType;
            Min = min;
            Max = max;
        }

        [DataMember(IsRequired = true, Name = "teamMemberType")]
        public TeamMemberTypeDto TeamMemberType { get; set; }

        [DataMember(IsRequired = true, Name = "min")]
        public int Min { get; set; }

        [DataMember(IsRequired = true, Name = "max")]
        public int Max { get; set; }
    }
}
