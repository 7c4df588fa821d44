/*
 * Base contract shared by Player, Official and TeamMember, holding identity, local and
 * international names, nationality and personal details such as date of birth.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class Person
    {
        [DataMember(Name = "personId")]
        public EntityId PersonId { get; set; }

        [DataMember(Name = "name")]
        public EntityName Name { get; set; }

        [DataMember(Name = "surname")]
        public EntityName Surname { get; set; }

        /// <summary>
        /// Nationality is read from and written to the key "country", which differs from the
        /// property name.
        /// </summary>
        [DataMember(Name = "country")]
        public Country Nationality { get; set; }

        [DataMember(Name = "tvName")]
        public string TvName { get; set; }

        /// <summary>
        /// The shirt number is a string here, while Player adds a separate integer Pno.
        /// </summary>
        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        [DataMember(Name = "dateOfBirth")]
        public DateTime? DateOfBirth { get; set; }
        
        [DataMember (Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIoc")]
        public string NationalityCodeIoc { get; set; }
    }
}
