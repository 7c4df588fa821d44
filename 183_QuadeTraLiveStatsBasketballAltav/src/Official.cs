/*
 * Represents a game official as a Person with an official type, an optional shirt number and a
 * deleted flag, all fixed at construction. The constructor rejects a null first name or surname
 * and a malformed shirt number.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
    using QuadeTra.LiveStats.Core;

    internal class Official : Person
    {
        public OfficialType OfficialType { get; }
        public string ShirtNumber { get; }
        public bool IsDeleted { get; }
        public Official(int id, string name, string surname, string internationalName, string internationalSurname, int personId, string externalId, OfficialType type, string shirtNumber, string tvName, string nickname, string nationalityCodeIoc, string namePronunciation, bool isDeleted)
            : base(id, name, surname, internationalName, internationalSurname, personId, externalId, tvName, nickname, nationalityCodeIoc, namePronunciation)
        {
            Guard.ArgumentNotNull(name, "name");
            Guard.ArgumentNotNull(surname, "surname");

            // A null, empty or whitespace shirt number skips validation and is stored unchanged.
            // Any other value must be one or two digits, and a leading zero may only come before
            // another zero. So "7", "70" and "00" pass, while "07" and "123" throw.
            if (!string.IsNullOrWhiteSpace(shirtNumber) && !Altavel.Domain.ShirtNumber.IsValidShirtNumber(shirtNumber))
            {
                throw ErrorCode.OfficialShirtNumberNotValid.Exception(Resources.OfficialShirtNumberNotValid);
            }

            OfficialType = type;
            ShirtNumber = shirtNumber;
            IsDeleted = isDeleted;
        }
    }
}
