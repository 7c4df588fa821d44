/*
 * Base contract for a person sent to clients: an id, local and international names and surnames,
 * and a role that each derived class supplies.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    [DataContract]
    public abstract class PersonViewModelBase
    {
        /// <summary>
        /// Abstract and getter-only, so each concrete person type supplies its own role.
        /// </summary>
        [DataMember(Name = "role", IsRequired = true)]
        public abstract PersonRole Role { get; }

        [DataMember(Name = "id", IsRequired = true)]
        public long Id { get; set; }

        [DataMember(Name = "name", IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "surname", IsRequired = true)]
        public string Surname { get; set; }

        [DataMember(Name = "internationalName", IsRequired = true)]
        public string InternationalName { get; set; }

        [DataMember(Name = "internationalSurname", IsRequired = true)]
        public string InternationalSurname { get; set; }        
    }
}
