/*
 * A Staff entry plus an official-specific StaffType; every other field comes from Staff.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	public class Official : Staff
    {
        [DataMember(Name = "staffType")]
        public OfficialType? StaffType { get; set; }
    }
}
