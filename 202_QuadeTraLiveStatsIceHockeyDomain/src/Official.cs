using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// One game official, as OfficialsUpdatedEvent carries them.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class Official
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName")]
        public string LastName { get; set; }
    }
}
