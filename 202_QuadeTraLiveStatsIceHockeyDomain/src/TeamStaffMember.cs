using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// One member of a team's staff, as TeamStaffUpdatedEvent carries them.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class TeamStaffMember
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName")]
        public string LastName { get; set; }
    }
}
