/*
 * Holds one game official's identity and display details as an immutable data contract. Every
 * value is set once through the constructor and exposed through get-only properties. Id, name and
 * surname are required on the wire, and all the rest are optional.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    [DataContract]
    public class Official
    {
        /// <summary>
        /// Ten of the fourteen parameters are strings, and most of them sit next to each other. A
        /// positional call that swaps two of them, such as name and surname, still compiles and
        /// silently stores the values under the wrong members, so named arguments are the safer way
        /// to call this.
        /// </summary>
        public Official(
            int id,
            int personId, 
            string externalId, 
            string shirtNumber, 
            string name, 
            string surname,
            string internationalName,
            string internationalSurname,
            string tvName,
            string nickname,
            string nationalityCodeIoc,
            string namePronunciation,
            OfficialType officialType, 
            bool isActive)
        {
            Id = id;
            PersonId = personId;
            ExternalId = externalId;
            ShirtNumber = shirtNumber;
            Name = name;
            Surname = surname;
            InternationalName = internationalName;
            InternationalSurname = internationalSurname;
            TvName = tvName;
            Nickname = nickname;
            NationalityCodeIoc = nationalityCodeIoc;
            NamePronunciation = namePronunciation;
            OfficialType = officialType;
            IsActive = isActive;
        }

        [DataMember(IsRequired = true, Name = "id")]
        public int Id { get; }

        [DataMember(IsRequired = false, Name = "personId")]
        public int PersonId { get; }

        [DataMember(IsRequired = false, Name = "externalId")]
        public string ExternalId { get; }
        
        /// <summary>
        /// The shirt number is text rather than a number, so it is kept exactly as supplied and is
        /// not parsed or range-checked.
        /// </summary>
        [DataMember(IsRequired = false, Name = "shirtNumber")]
        public string ShirtNumber { get; }
        
        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; }

        [DataMember(IsRequired = true, Name = "surname")]
        public string Surname { get; }
        
        [DataMember(IsRequired = false, Name = "internationalName")]
        public string InternationalName { get;  }

        [DataMember(IsRequired = false, Name = "internationalSurname")]
        public string InternationalSurname { get;  }
        
        [DataMember(IsRequired = false, Name = "tvName")]
        public string TvName { get; }
        
        [DataMember(IsRequired = false, Name = "nickname")]
        public string Nickname { get; }
        
        [DataMember(IsRequired = false, Name = "nationalityCodeIoc")]
        public string NationalityCodeIoc { get; }
        
        [DataMember(IsRequired = false, Name = "namePronunciation")]
        public string NamePronunciation { get; }

        [DataMember(IsRequired=false, Name="officialType")]
        public OfficialType OfficialType { get; }

        /// <summary>
        /// This member is optional on the wire, although a bool has no null state. Once the object
        /// is built, an absent value cannot be told apart from false.
        /// </summary>
        [DataMember(IsRequired=false, Name="isActive")]
        public bool IsActive { get; }
    }
}
