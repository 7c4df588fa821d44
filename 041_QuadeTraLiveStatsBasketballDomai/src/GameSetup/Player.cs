using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    /// <summary>
    /// Player roster entry used in UpdatePlayersCommand. Pno, name, surname, position, shirt
    /// number, captain and active flags must be present.
    /// </summary>
    [DataContract]
    public class Player
    {
        [DataMember(IsRequired = true, Name = "pno")]
        public int Pno { get; set; }

        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "surname")]
        public string Surname { get; set; }

        [DataMember(IsRequired = false, Name = "internationalName")]
        public string InternationalName { get; set; }

        [DataMember(IsRequired = false, Name = "internationalSurname")]
        public string InternationalSurname { get; set; }

        /// <summary>
        /// Defaults to a new Id when the object is built in code. Deserialization may still leave it
        /// null when the member is absent, because constructors and initializers do not run then;
        /// IsEmpty takes a null id as new.
        /// </summary>
        [DataMember(IsRequired = false, Name = "id")]
        public Id Id { get; set; } = new Id();

        [DataMember(IsRequired = true, Name = "position")]
        public string Position { get; set; }

        [DataMember(IsRequired = false, Name = "license")]
        public string License { get; set; }

        [DataMember(IsRequired = true, Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        [DataMember(IsRequired = true, Name = "isCaptain")]
        public bool IsCaptain { get; set; }

        [DataMember(IsRequired = true, Name = "isActive")]
        public bool IsActive { get; set; }

        [DataMember(IsRequired = false, Name = "height")]
        public string Height { get; set; }

        /// <summary>
        /// SportClass and Classification are both optional and nullable; null means not supplied.
        /// </summary>
        [DataMember(IsRequired = false, Name = "sportClass")]
        public float? SportClass { get; set; }

        [DataMember(IsRequired = false, Name = "classification")]
        public double? Classification { get; set; }

        [DataMember(IsRequired = false, Name = "gender")]
        public string Gender { get; set; }

        [DataMember(IsRequired = false, Name = "tvName")]
        public string TvName { get; set; }

        [DataMember(IsRequired = false, Name = "dob")]
        public string Dob { get; set; }

        [DataMember(IsRequired = false, Name = "year")]
        public PlayerYear Year { get; set; }

        [DataMember(IsRequired = false, Name = "nickname")]
        public string Nickname { get; set; }

        [DataMember(IsRequired = false, Name = "nationalityCodeIoc")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(IsRequired = false, Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        [DataMember(IsRequired = false, Name = "scoreboardName")]
        public string ScoreboardName { get; set; }

        [DataMember(IsRequired = false, Name = "nationality")]
        public string Nationality { get; set; }

        [DataMember(IsRequired = false, Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        /// <summary>
        /// True only when the id is absent or new and name, surname and shirt number are all null or empty;
        /// any one of them filled makes the player non-empty.
        /// </summary>
        public bool IsEmpty()
        {
            return (Id is null || Id.IsNew()) && string.IsNullOrEmpty(Name) && string.IsNullOrEmpty(Surname) &&
                   string.IsNullOrEmpty(ShirtNumber);
        }
    }
}
