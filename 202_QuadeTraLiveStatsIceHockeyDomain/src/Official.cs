/*
 * Data contract for a game official: an id and a role added to the first and last name inherited
 * from Person, which serialize together with them.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// One game official, as OfficialsUpdatedEvent carries them.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class Official : Person
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "role")]
        public OfficialRole Role { get; set; }
    }
}
