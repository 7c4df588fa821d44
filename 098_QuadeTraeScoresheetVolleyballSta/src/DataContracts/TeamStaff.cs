/*
 * Adds a nullable team role to the shared staff fields, unlike Official's non-nullable one.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    public class TeamStaff : Staff
    {
        [DataMember(Name = "staffType")]
        public TeamStaffType? StaffType { get; set; }
    }
}
