/*
 * Holds one game official as a data contract, giving each property a camel-case member name for
 * serialization. Id, name and surname are marked required, so a data contract serializer fails to
 * deserialize input that lacks any of them. The other members are optional and keep their type
 * defaults when absent: zero for Pno, false for IsActive and null for the strings. Code can fill
 * the sealed class through the full constructor or through the parameterless one with an object
 * initializer. The serializer runs neither constructor when it reads data.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    [DataContract]
    public sealed class Official
    {
        [DataMember(IsRequired = true, Name = "id")]
        public Id Id { get; set; }

        /// <summary>
        /// Pno is optional on the wire. A missing value reads as 0, so 0 cannot be told apart from
        /// "not sent".
        /// </summary>
        [DataMember(IsRequired = false, Name = "pno")]
        public int Pno { get; set; }

        [DataMember(IsRequired = false, Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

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

        [DataMember(IsRequired = false, Name = "officialType")]
        public OfficialType OfficialType { get; set; }

        /// <summary>
        /// An official sent without this member deserializes as inactive (false).
        /// </summary>
        [DataMember(IsRequired = false, Name = "isActive")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Leaves every property at its default. Object initializers use this constructor.
        /// </summary>
        public Official()
        {
        }

        /// <summary>
        /// Copies each argument into its property as given, without checks. A null name or surname
        /// is accepted here even though the contract marks both as required.
        /// </summary>
        public Official(Id id, int pno, string shirtNumber, string name, string surname,
            string internationalName, string internationalSurname, string tvName, string nickname,
            string nationalityCodeIoc, string namePronunciation, OfficialType officialType, bool isActive)
        {
            Id = id;
            Pno = pno;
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
    }
}
