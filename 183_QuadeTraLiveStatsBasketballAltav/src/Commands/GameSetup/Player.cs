/*
 * Describes one player on a team roster for game setup. Identity, naming and roster flags are
 * fixed at construction. The later optional profile fields, such as gender, TV name, date of birth
 * and nationality, also have public setters and can be changed after construction. IsEmpty lets
 * code in the same assembly recognize a player entry that carries no identifying data.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    [DataContract]
    public class Player
    {
        /// <summary>
        /// The last nine parameters are optional and default to null. Several of them are adjacent
        /// strings, so a positional call that mixes up scoreboardName, nationalityCode and
        /// nationality compiles and stores them under the wrong members.
        /// </summary>
        public Player(int id, 
            string name, 
            string surname,
            string internationalName,
            string internationalSurname,
            int personId, 
            string externalId, 
            string position,
            string shirtNumber,
            bool isCaptain, 
            bool isActive,
            string height,
            double? classification,
            string gender = null,
            string tvName = null,
            string dob = null,
            string nickname = null,
            string nationalityCodeIoc = null,
            string namePronunciation = null,
            string scoreboardName = null,
            string nationalityCode = null,
            string nationality = null)
        {
            Id = id;
            Name = name;
            Surname = surname;
            InternationalName = internationalName;
            InternationalSurname = internationalSurname;
            PersonId = personId;
            ExternalId = externalId;
            // A null position becomes an empty string, so Position is never null right after
            // construction, which fits its required wire member; any other string is kept as
            // given.
            Position = position ?? string.Empty;
            ShirtNumber = shirtNumber;
            IsCaptain = isCaptain;
            IsActive = isActive;
            Height = height;
            Classification = classification;
            Gender = gender;
            TvName = tvName;
            Dob = dob;
            Nickname = nickname;
            NationalityCodeIoc = nationalityCodeIoc;
            NamePronunciation = namePronunciation;
            ScoreboardName = scoreboardName;
            Nationality = nationality;
            NationalityCode = nationalityCode;
        }

        [DataMember(IsRequired = true, Name = "id")]
        public int Id { get; }

        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; }


        [DataMember(IsRequired = true, Name = "surname")]
        public string Surname { get; }

        [DataMember(IsRequired=false, Name="internationalName")]
        public string InternationalName { get;  }

        [DataMember(IsRequired=false, Name="internationalSurname")]
        public string InternationalSurname { get;  }

        [DataMember(IsRequired = false, Name = "personId")]
        public int PersonId { get; }

        [DataMember(IsRequired = false, Name = "externalId")]
        public string ExternalId { get; }

        [DataMember(IsRequired =true, Name = "position")]
        public string Position { get; }

        [DataMember(IsRequired = true, Name = "shirtNumber")]
        public string ShirtNumber { get; }

        [DataMember(IsRequired = true, Name = "isCaptain")]
        public bool IsCaptain { get; }

        [DataMember(IsRequired = true, Name = "isActive")]
        public bool IsActive { get; }

        [DataMember(IsRequired = false, Name = "height")]
        public string Height { get; }

        /// <summary>
        /// Classification is nullable, so null and 0 are distinct values and stay distinct here.
        /// </summary>
        [DataMember(IsRequired = false, Name = "classification")]
        public double? Classification { get; }
        
        [DataMember(IsRequired = false, Name = "gender")]
        public string Gender { get; set; }
        
        [DataMember(IsRequired = false, Name = "tvName")]
        public string TvName { get; set; }
        
        /// <summary>
        /// The date of birth is kept as free text; no date format is parsed or checked here.
        /// </summary>
        [DataMember(IsRequired = false, Name = "dob")]
        public string Dob { get; set; }
        
        [DataMember(IsRequired = false, Name = "nickname")]
        public string Nickname { get;  set; }
        
        [DataMember(IsRequired = false, Name = "nationalityCodeIoc")]
        public string NationalityCodeIoc { get; set; }
        
        [DataMember(IsRequired = false, Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        [DataMember(IsRequired = false, Name = "scoreboardName")]
        public string ScoreboardName { get; set; }

        [DataMember(IsRequired = false, Name = "nationality")]
        public string Nationality { get;  set; }

        [DataMember(IsRequired = false, Name = "nationalityCode")]
        public string NationalityCode { get;  set; }

        /// <summary>
        /// Returns true only when all four checks hold: Id is 0, and Name, Surname and ShirtNumber
        /// are each null or empty. For example, Id 0 with Name null, Surname empty and ShirtNumber
        /// null gives true, while the same entry with ShirtNumber "7" gives false. Other fields,
        /// such as PersonId or Position, are not examined.
        /// </summary>
        internal bool IsEmpty()
        {
            return (this.Id == 0 &&
                    string.IsNullOrEmpty(this.Name) &&
                    string.IsNullOrEmpty(this.Surname) &&
                    string.IsNullOrEmpty(this.ShirtNumber));
        }
    }
}
