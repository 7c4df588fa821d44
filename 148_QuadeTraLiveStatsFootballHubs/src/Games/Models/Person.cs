/*
 * Base contract for Official and, through its parent class, Player. It carries identity, names,
 * nationality, birth date and an active flag. IsEmpty reports whether any identifying data was
 * entered, and subclasses extend that check.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class Person
    {
        [DataMember(IsRequired = true, Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "personId")]
        public int? PersonId { get; set; }

        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "surname")]
        public string Surname { get; set; }

        [DataMember(IsRequired = false, Name = "internationalName")]
        public string InternationalName { get; set; }

        [DataMember(IsRequired = false, Name = "internationalSurname")]
        public string InternationalSurname { get; set; }

        [DataMember(IsRequired = true, Name = "nickName")]
        public string NickName { get; set; }

        /// <summary>
        /// Serialized under the key "country", although the property holds an IOC nationality code.
        /// </summary>
        [DataMember(IsRequired = false, Name = "country")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(IsRequired = false, Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "dateOfBirth", IsRequired = false)]
        public DateTime? DateOfBirth { get; set; }

        [DataMember(Name = "isActive", IsRequired = true)]
        public bool IsActive { get; set; }

        /// <summary>
        /// True only when every name field, the nationality and the external id are null or
        /// whitespace, and DateOfBirth and PersonId are null. Id and IsActive are ignored, so a
        /// record with Id 7 and IsActive true but nothing else is still empty.
        /// </summary>
        internal virtual bool IsEmpty()
        {
            return string.IsNullOrWhiteSpace(Name) &&
                   string.IsNullOrWhiteSpace(Surname) &&
                   string.IsNullOrWhiteSpace(InternationalName) &&
                   string.IsNullOrWhiteSpace(InternationalSurname) &&
                   string.IsNullOrWhiteSpace(NickName) &&
                   string.IsNullOrWhiteSpace(NationalityCodeIoc) &&
                   string.IsNullOrWhiteSpace(ExternalId) &&
                   DateOfBirth == null &&
                   PersonId == null;
        }
    }
}
