/*
 * Immutable description of one team member, whose kind is a TeamMemberType value. It holds local
 * and international names, two external identifiers, country, display names and a deletion flag.
 * The constructor copies each argument unchanged.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class TeamMemberInfo
    {
        /// <summary>
        /// id and externalId are both int, and most other parameters form a long run of strings, so
        /// an argument in the wrong position still compiles. Call sites must match this order.
        /// </summary>
        public TeamMemberInfo(int id,
                              TeamMemberType type,
                              string name,
                              string surname,
                              string internationalName,
                              string internationalSurname,
                              int externalId,
                              string dwhExternalId,
                              string country,
                              string tvName,
                              string nickname,
                              string namePronunciation,
                              bool isDeleted)
        {
            Id = id;
            Type = type;
            Name = name;
            Surname = surname;
            InternationalName = internationalName;
            InternationalSurname = internationalSurname;
            ExternalId = externalId;
            DwhExternalId = dwhExternalId;
            Country = country;
            TvName = tvName;
            Nickname = nickname;
            NamePronunciation = namePronunciation;
            IsDeleted = isDeleted;
        }

        public int Id { get; }
        public TeamMemberType Type { get; }
        public string Name { get; }
        public string Surname { get; }
        public string InternationalName { get; }
        public string InternationalSurname { get; }
        public int ExternalId { get; }
        public string DwhExternalId { get; }
        public string Country { get; }
        public string TvName { get; }
        public string Nickname { get; }
        public string NamePronunciation { get; }
        /// <summary>
        /// IsDeleted is only stored; nothing here filters deleted members out.
        /// </summary>
        public bool IsDeleted { get; }
    }
}
