/*
 * Pairs a statistician's numeric id with a role; both are IsRequired, so deserializing input
 * lacking "id" or "role" throws.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests
{
    [DataContract]
    public class Statistician
    {
        [DataMember(IsRequired = true, Name = "id")]
        public int Id { get; set; }

        [DataMember(IsRequired = true, Name = "role")]
        public StatisticianRoleDto Role { get; set; }
    }
}
