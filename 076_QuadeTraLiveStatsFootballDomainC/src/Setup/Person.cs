/*
 * Base for Player and Official; every member is optional, and strings and nullables stay null when
 * omitted.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    [DataContract]
    public class Person
    {
        /// <summary>
        /// Plain int that defaults to 0 when omitted, while PersonId below is nullable.
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "personId")]
        public int? PersonId { get; set; }

        [DataMember(Name = "name")]
        public string? Name { get; set; }

        [DataMember(Name = "surname")]
        public string? Surname { get; set; }

        [DataMember(Name = "internationalName")]
        public string? InternationalName { get; set; }

        [DataMember(Name = "internationalSurname")]
        public string? InternationalSurname { get; set; }

        [DataMember(Name = "nickName")]
        public string? NickName { get; set; }

        [DataMember(IsRequired = false, Name = "nationalityCodeIoc")]
        public string? NationalityCodeIoc { get; set; }

        [DataMember(IsRequired = false, Name = "externalId")]
        public string? ExternalId { get; set; }

        /// <summary>
        /// Omitted means false.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isActive")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Nullable, so an omitted birth date stays null.
        /// </summary>
        [DataMember(IsRequired = false, Name = "dateOfBirth")]
        public DateTime? DateOfBirth { get; set; }
    }
}
