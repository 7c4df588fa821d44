/*
 * Carries a fixture's officials in an event, each as an immutable OfficialInfo with names,
 * identifiers, role, shirt number, display names, IOC nationality code and a deleted flag.
 * DtoExtensions converts between OfficialInfo and the domain Official.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class OfficialInfo
    {
        public int Id { get; }

        public string Name { get; }

        public string Surname { get; }

        public string InternationalName { get; }

        public string InternationalSurname { get; }

        /// <summary>
        /// When built from a domain Official, this holds the official's PersonId, and DwhExternalId
        /// holds its ExternalId.
        /// </summary>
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
        /// Set from the domain official's IsDeleted, which the setup conversion derives as the
        /// negation of IsActive.
        /// </summary>
        public bool IsDeleted { get; }

        /// <summary>
        /// Stores each argument as given, without validation.
        /// </summary>
        public OfficialInfo(int id, string name, string surname, string internationalName, string internationalSurname,
                            int externalId, string dwhExternalId,
                            OfficialType officialType, string shirtNumber, string tvName, string nickname,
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
    }

    public class OfficialsUpdatedEvent : Event
    {
        /// <summary>
        /// The caller's array is kept as passed, not copied.
        /// </summary>
        public OfficialInfo[] Officials { get; }

        public OfficialsUpdatedEvent(string fixtureId, DateTime utcEventTime, OfficialInfo[] officials) : base(fixtureId, utcEventTime)
        {
            Officials = officials;
        }
    }
}
