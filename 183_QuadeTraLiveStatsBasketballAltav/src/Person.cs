/*
 * Base entity for people in a game, holding mutable name, identity and display fields keyed by an
 * integer Id. The Id can be assigned once after construction. Two methods report whether a copy
 * with the same Id differs in its base or its extended name fields.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    internal class Person : EntityBase<int>
    {
        public string Name { get; set; }
        public string Surname { get; set; }
        public string InternationalName { get; set; }
        public string InternationalSurname { get; set; }
        public int PersonId { get; set; }
        public string ExternalId { get; set; }
        public string TvName { get; set; }
        public string Nickname { get; set; }
        public string NationalityCodeIoc { get; set; }
        public string NamePronunciation { get; set; }

        protected Person(int id, string name, string surname, string internationalName, string internationalSurname,
            int personId, string externalId, string tvName, string nickname, string nationalityCodeIoc, string namePronunciation)
            : base(id)
        {
            Name = name;
            Surname = surname;
            InternationalName = internationalName;
            InternationalSurname = internationalSurname;
            PersonId = personId;
            ExternalId = externalId;
            TvName = tvName;
            Nickname = nickname;
            NationalityCodeIoc = nationalityCodeIoc;
            NamePronunciation = namePronunciation;
        }

        public void AssignId(int id)
        {
            // An Id counts as unassigned only while it is 0. This check runs before the argument
            // guard, so a second call throws InvalidOperationException even when passed 0.
            if (Id != default(int))
            {
                throw new InvalidOperationException(string.Format(Resources.SpecifiedIdAlreadyAssignedForEntity, nameof(Person)));
            }

            Core.Guard.ArgumentNotDefault(id, nameof(id));

            Id = id;
        }

        public virtual bool CheckIfExtendedInfoWasChanged(Person person)
        {
            // Returns false whenever the Ids differ, so a different person never counts as
            // changed. PersonId, ExternalId, Name, Surname and NationalityCodeIoc are not
            // compared, and a null argument throws NullReferenceException on person.Id.
            return Id == person.Id &&
                (InternationalSurname != person.InternationalSurname ||
                InternationalName != person.InternationalName ||
                TvName != person.TvName ||
                Nickname != person.Nickname ||
                NamePronunciation != person.NamePronunciation);
        }

        public virtual bool CheckIfBaseInfoHasChanged(Person person)
        {
            // Only Name and Surname count as base info, and again a different Id always yields
            // false.
            return Id == person.Id && (Name != person.Name || Surname != person.Surname);
        }
    }
}
