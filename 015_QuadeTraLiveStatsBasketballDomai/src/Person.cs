/*
 * Base entity for people in a game, keyed by an Id and carrying mutable name and nationality
 * fields that players and officials share. Two change checks compare it with another instance of
 * the same person: one covers the extended display names, the other the base name and surname.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    using QuadeTra.LiveStats.Domain;

    internal class Person : EntityBase<Id>
    {
        protected Person(
            Id id,
            int pno,
            string name,
            string surname,
            string internationalName,
            string internationalSurname,
            string tvName,
            string nickname,
            string nationalityCodeIoc,
            string namePronunciation)
            : base(id)
        {
            this.Pno = pno;
            this.Name = name;
            this.Surname = surname;
            this.InternationalName = internationalName;
            this.InternationalSurname = internationalSurname;
            this.TvName = tvName;
            this.Nickname = nickname;
            this.NationalityCodeIoc = nationalityCodeIoc;
            this.NamePronunciation = namePronunciation;
        }

        public int Pno { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        public string InternationalName { get; set; }

        public string InternationalSurname { get; set; }

        public string TvName { get; set; }

        public string Nickname { get; set; }

        public string NationalityCodeIoc { get; set; }

        public string NamePronunciation { get; set; }

        /// <summary>
        /// Returns false whenever the Ids differ, so a different person is never reported as
        /// changed; strings compare ordinally and case-sensitively. Pno and NationalityCodeIoc are
        /// outside both this check and CheckIfBaseInfoHasChanged.
        /// </summary>
        public virtual bool CheckIfExtendedInfoWasChanged(Person person)
        {
            return this.Id == person.Id &&
                (this.InternationalSurname != person.InternationalSurname ||
                this.InternationalName != person.InternationalName ||
                this.TvName != person.TvName ||
                this.Nickname != person.Nickname ||
                this.NamePronunciation != person.NamePronunciation);
        }

        /// <summary>
        /// Only Name and Surname count here; an edit to TvName alone makes this false and
        /// CheckIfExtendedInfoWasChanged true.
        /// </summary>
        public virtual bool CheckIfBaseInfoHasChanged(Person person)
        {
            return this.Id == person.Id &&
                (this.Name != person.Name ||
                this.Surname != person.Surname);
        }
    }
}
