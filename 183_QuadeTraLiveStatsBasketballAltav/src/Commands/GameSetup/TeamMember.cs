/*
 * Describes one member of a team, of a given TeamMemberType, for team setup. Its type, identity,
 * name variants and active flag are set once through the constructor and read back through
 * get-only properties. Id, type, name and surname are required on the wire, and the rest are
 * optional.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    [DataContract]
    public class TeamMember
    {
        /// <summary>
        /// Eight string parameters follow the type in a row, so a positional call with swapped
        /// arguments compiles and puts the values into the wrong members.
        /// </summary>
        public TeamMember(
            int id, 
            int personId, 
            string externalId, 
            TeamMemberType type, 
            string name, 
            string surname,
            string internationalName,
            string internationalSurname,
            string tvName,
            string nickname,
            string nationalityCodeIoc,
            string namePronunciation,
            bool isActive)
        {
            Id = id;
            PersonId = personId;
            ExternalId = externalId;
            Type = type;
            Name = name;
            Surname = surname;
            InternationalName = internationalName;
            InternationalSurname = internationalSurname;
            TvName = tvName;
            Nickname = nickname;
            NationalityCodeIoc = nationalityCodeIoc;
            NamePronunciation = namePronunciation;
            IsActive = isActive;
        }

        [DataMember(IsRequired = true, Name = "id")]
        public int Id { get; }

        /// <summary>
        /// The wire name differs from the property name here. PersonId is read and written as
        /// externalId, while the ExternalId property below uses dwhExternalId, so incoming data
        /// keyed externalId lands in PersonId, not in ExternalId.
        /// </summary>
        [DataMember(IsRequired = false, Name = "externalId")]
        public int PersonId { get; }

        [DataMember(IsRequired = false, Name = "dwhExternalId")]
        public string ExternalId { get; }

        [DataMember(IsRequired = true, Name = "type")]
        public TeamMemberType Type { get; }

        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; }

        [DataMember(IsRequired = true, Name = "surname")]
        public string Surname { get; }

        [DataMember(IsRequired=false, Name="internationalName")]
        public string InternationalName { get;  }

        [DataMember(IsRequired=false, Name="internationalSurname")]
        public string InternationalSurname { get;  }
        
        [DataMember(IsRequired = false, Name = "tvName")]
        public string TvName { get;  }
        
        [DataMember(IsRequired = false, Name = "nickname")]
        public string Nickname { get;  }
        
        [DataMember(IsRequired = false, Name = "nationalityCodeIoc")]
        public string NationalityCodeIoc { get;  }
        
        [DataMember(IsRequired = false, Name = "namePronunciation")]
        public string NamePronunciation { get;  }
        
        /// <summary>
        /// This member is optional on the wire, unlike the Player class, where isActive is
        /// required.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isActive")]
        public bool IsActive { get; }
    }
}
