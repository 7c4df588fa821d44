/*
 * A person listed in a team's Members, kept separate from its Players, that adds a member type and
 * a deleted flag to the shared Person data.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    using QuadeTra.LiveStats.Core;

    /// <summary>
    /// Class TeamMember.
    /// Implements the <see cref="Person" />
    /// </summary>
    /// <seealso cref="Person" />
    internal class TeamMember : Person
    {
        public TeamMember(
            int id,
            string name,
            string surname,
            string internationalName,
            string internationalSurname,
            int personId,
            string externalId,
            TeamMemberType memberType,
            string tvName,
            string nickname,
            string nationalityCodeIoc,
            string namePronunciation,
            bool isDeleted)
            : base(
                id,
                name,
                surname,
                internationalName,
                internationalSurname,
                personId,
                externalId,
                tvName,
                nickname,
                nationalityCodeIoc,
                namePronunciation)
        {
            // These checks follow the base constructor call, which has already received name and
            // surname by the time they run.
            Guard.ArgumentNotNull(name, nameof(name));
            Guard.ArgumentNotNull(surname, nameof(surname));
            this.MemberType = memberType;
            this.IsDeleted = isDeleted;
        }

        /// <summary>
        /// Derived classes can change the member type, while IsDeleted stays fixed once the member
        /// is constructed.
        /// </summary>
        public TeamMemberType MemberType { get; protected set; }

        public bool IsDeleted { get; }
    }
}
