/*
 * Describes one team member by id, TeamMemberType, names, external ids, country and display names.
 * All of these are fixed by the constructor and read-only. No argument is checked or normalised,
 * so null strings stay null.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class TeamMemberInfo
    {
        public int Id { get; }
        public TeamMemberType Type { get; }
        public string Name { get; }
        public string Surname { get; }
        public string InternationalName { get; }
        public string InternationalSurname { get; }
        /// <summary>
        /// A plain int beside the string DwhExternalId, so the two external ids come in different
        /// forms.
        /// </summary>
        public int ExternalId { get; }
        public string DwhExternalId { get; }
        public string Country { get; }
        public string TvName { get; }
        public string Nickname { get; }
        public string NamePronunciation { get; }
        /// <summary>
        /// Deletion is shown by a flag rather than by absence, so a deleted member still carries
        /// all its other values.
        /// </summary>
        public bool IsDeleted { get; }

        public TeamMemberInfo(
            int id,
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
    }
}
