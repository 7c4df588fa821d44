/*
 * Holds one non-player member of a team's staff as a data contract. Pno, type, name and surname
 * are required when deserializing. Id and the other descriptive fields are optional and fall back
 * to null, false or the type default when missing. The class mirrors the official record but takes
 * a member type, and it carries a license instead of an official type and shirt number. It can be
 * built either by the full constructor or by the parameterless one with an object initializer.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    [DataContract]
    public class TeamMember
    {
        /// <summary>
        /// Unlike Player, Id has no initializer. It stays null unless a value is sent or assigned.
        /// </summary>
        [DataMember(IsRequired = false, Name = "id")]
        public Id Id { get; set; }

        [DataMember(IsRequired = true, Name = "pno")]
        public int Pno { get; set; }

        /// <summary>
        /// Required, so deserialization fails if the type member is absent. Any value that is
        /// present is accepted here.
        /// </summary>
        [DataMember(IsRequired = true, Name = "type")]
        public TeamMemberType Type { get; set; }

        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "surname")]
        public string Surname { get; set; }

        [DataMember(IsRequired = false, Name = "internationalName")]
        public string InternationalName { get; set; }

        [DataMember(IsRequired = false, Name = "internationalSurname")]
        public string InternationalSurname { get; set; }

        [DataMember(IsRequired = false, Name = "tvName")]
        public string TvName { get; set; }

        [DataMember(IsRequired = false, Name = "nickname")]
        public string Nickname { get; set; }

        [DataMember(IsRequired = false, Name = "nationalityCodeIoc")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(IsRequired = false, Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        /// <summary>
        /// Absent on input means false, so a member sent without the flag counts as inactive.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isActive")]
        public bool IsActive { get; set; }

        [DataMember(IsRequired = false, Name = "license")]
        public string License { get; set; }

        /// <summary>
        /// Leaves all properties at their defaults, including a null Id. Object initializers use
        /// this constructor.
        /// </summary>
        public TeamMember()
        {
        }

        /// <summary>
        /// Copies every argument straight into its property, in the same order as the parameter
        /// list. No value is validated, and null is kept as null.
        /// </summary>
        public TeamMember(Id id, int pno, TeamMemberType type, string name, string surname,
            string internationalName, string internationalSurname, string tvName, string nickname,
            string nationalityCodeIoc, string namePronunciation, bool isActive, string license)
        {
            Id = id;
            Pno = pno;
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
            License = license;
        }
    }
}
