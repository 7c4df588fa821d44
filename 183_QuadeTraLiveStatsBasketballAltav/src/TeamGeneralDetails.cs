/*
 * Holds immutable descriptive data for one team, checked when built: names, codes, an external id
 * and two colors. Team.ValidateDetails compares two of these objects to keep the sides
 * distinguishable, and value equality covers every field.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    using System.Collections.Generic;

    using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
    using QuadeTra.LiveStats.Domain;

    /// <summary>
    /// Class TeamGeneralDetails.
    /// Implements the <see cref="QuadeTra.LiveStats.Domain.ValueObjectBase" />
    /// </summary>
    /// <seealso cref="QuadeTra.LiveStats.Domain.ValueObjectBase" />
    internal class TeamGeneralDetails : ValueObjectBase
    {
        public TeamGeneralDetails(
            string name,
            string shortName,
            string longCode,
            string shortCode,
            int externalId,
            string primaryColor,
            string secondaryColor,
            string nameInternational,
            string shortNameInternational,
            string codeInternational)
        {
            // Name and short name must be non-empty; the international variants are stored without
            // any checks.
            if (string.IsNullOrEmpty(name))
            {
                ErrorCode.MissingTeamName.Throw(Domain.Properties.Resources.MissingTeamName);
            }

            if (string.IsNullOrEmpty(shortName))
            {
                ErrorCode.MissingShortTeamName.Throw(Domain.Properties.Resources.MissingShortTeamName);
            }

            // The short code must be exactly three characters, such as "ABC"; null or empty also
            // fails.
            if (string.IsNullOrEmpty(shortCode) || shortCode.Length != 3)
            {
                ErrorCode.InvalidShortTeamCode.Throw(Domain.Properties.Resources.InvalidShortTeamCode);
            }

            // The long code is optional, but when given it may be at most six characters long.
            if (!string.IsNullOrEmpty(longCode) && longCode.Length > 6)
            {
                ErrorCode.InvalidLongTeamCode.Throw(Domain.Properties.Resources.InvalidLongTeamCode);
            }

            this.Name = name;
            this.ShortName = shortName;
            this.ShortCode = shortCode;
            this.LongCode = longCode;
            this.ExternalId = externalId;

            this.NameInternational = nameInternational;
            this.ShortNameInternational = shortNameInternational;
            this.CodeInternational = codeInternational;

            // TeamColor throws FormatException unless each value is six hex digits after any
            // leading '#'.
            this.PrimaryColor = new TeamColor(primaryColor);
            this.SecondaryColor = new TeamColor(secondaryColor);
        }

        public string Name { get; }

        public string ShortName { get; }

        public string NameInternational { get; }

        public string ShortNameInternational { get; }

        public string CodeInternational { get; }

        public string LongCode { get; }

        public string ShortCode { get; }

        public int ExternalId { get; }

        public TeamColor PrimaryColor { get; }

        public TeamColor SecondaryColor { get; }

        /// <summary>
        /// All ten values take part in equality, including both colors and ExternalId, so two
        /// details objects that differ only in color are not equal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return this.Name;
            yield return this.ShortCode;
            yield return this.ShortName;
            yield return this.LongCode;
            yield return this.NameInternational;
            yield return this.ShortNameInternational;
            yield return this.CodeInternational;
            yield return this.ExternalId;
            yield return this.PrimaryColor;
            yield return this.SecondaryColor;
        }
    }
}
