/*
 * A Staff entry plus a StaffType typed by TeamStaffType rather than OfficialType.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	public class TeamStaff : Staff
    {
        [DataMember(Name = "staffType")]
        public TeamStaffType? StaffType { get; set; }
    }
}
