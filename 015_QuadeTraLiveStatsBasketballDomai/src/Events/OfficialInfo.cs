/*
 * Describes one game official: local and international names, external identifiers, role, shirt
 * number, display names, nationality and a deletion flag. The constructor assigns each of its
 * parameters to a matching get-only property, with no checks or defaults.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class OfficialInfo
    {
        /// <summary>
        /// id and externalId are both int, while dwhExternalId is a string, so passing the two int
        /// identifiers in each other's place still compiles. The long run of string parameters has
        /// the same risk.
        /// </summary>
        public OfficialInfo(int id,
                            string name,
                            string surname,
                            string internationalName,
                            string internationalSurname,
                            int externalId,
                            string dwhExternalId,
                            OfficialType officialType,
                            string shirtNumber,
                            string tvName,
                            string nickname,
                            string nationalityCodeIoc,
                            string namePronunciation,
                            bool isDeleted)
        {
            Id = id;
            Name = name;
            Surname = surname;
            InternationalName = internationalName;
            InternationalSurname = internationalSurname;
            ExternalId = externalId;
            DwhExternalId = dwhExternalId;
            OfficialType = officialType;
            ShirtNumber = shirtNumber;
            TvName = tvName;
            Nickname = nickname;
            NationalityCodeIoc = nationalityCodeIoc;
            NamePronunciation = namePronunciation;
            IsDeleted = isDeleted;
        }

        public int Id { get; }
        public string Name { get; }
        public string Surname { get; }
        public string InternationalName { get; }
        public string InternationalSurname { get; }
        public int ExternalId { get; }
        public string DwhExternalId { get; }
        public OfficialType OfficialType { get; }
        public string ShirtNumber { get; }
        public string TvName { get; }
        public string Nickname { get; }
        public string NationalityCodeIoc { get; }
        public string NamePronunciation { get; }

        [Obsolete] public string NationalityCode { get; }
        [Obsolete] public string Country { get; }
        /// <summary>
        /// IsDeleted is only carried as data; this class does not drop or hide deleted officials.
        /// </summary>
        public bool IsDeleted { get; }
    }
}
