/*
 * Basketball official built on the shared Person data, adding an official type, an optional shirt
 * number and a deleted flag, all fixed at construction. The base constructor stores the person
 * fields first, then this constructor rejects a null name or surname and any shirt number that
 * fails ShirtNumber validation before storing its own values.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    using System;

    using DataContracts;

    using Extensions;

    using QuadeTra.LiveStats.Core;

    internal class Official : Person
    {
        public Official(
            Id id,
            int pno,
            string name,
            string surname,
            string internationalName,
            string internationalSurname,
            OfficialTypeDto type,
            string shirtNumber,
            string tvName,
            string nickname,
            string nationalityCodeIoc,
            string namePronunciation,
            bool isDeleted)
            : base(
                id,
                pno,
                name,
                surname,
                internationalName,
                internationalSurname,
                tvName,
                nickname,
                nationalityCodeIoc,
                namePronunciation)
        {
            Guard.ArgumentNotNull(name, nameof(name));
            Guard.ArgumentNotNull(surname, nameof(surname));
            // Null, empty or whitespace shirt numbers skip validation and are stored as given; any
            // other value must pass IsValidShirtNumber or construction fails with the
            // official-shirt-number error.
            if (!string.IsNullOrWhiteSpace(shirtNumber)
                && !QuadeTra.LiveStats.Basketball.Domain.ShirtNumber.IsValidShirtNumber(shirtNumber))
            {
                throw ErrorCode.OfficialShirtNumberNotValid.Exception(
                    Properties.Resources.OfficialShirtNumberNotValid);
            }

            this.OfficialType = type;
            this.ShirtNumber = shirtNumber;
            this.IsDeleted = isDeleted;
        }

        public OfficialTypeDto OfficialType { get; }

        public string ShirtNumber { get; }

        public bool IsDeleted { get; }
    }
}
