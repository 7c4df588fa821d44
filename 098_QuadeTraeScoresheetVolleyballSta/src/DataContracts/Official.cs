/*
 * Extends staff with a non-nullable role, so a missing staffType key leaves FirstReferee.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    public class Official : Staff
    {
        [DataMember(Name = "staffType")]
        public OfficialType StaffType { get; set; }
    }
}
