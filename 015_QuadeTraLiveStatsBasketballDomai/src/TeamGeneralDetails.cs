/*
 * Immutable snapshot of a team's fixture details that checks its required fields when built and
 * compares as a value object over all seventeen properties. Name checks, then code-length checks,
 * run before any assignment; the two colors are checked last, when TeamColor objects are built
 * from the color strings. Team.ValidateDetails reads ShortCode, LongCode, the colors and
 * TeamAdvantage from here for its cross-team checks.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    internal class TeamGeneralDetails : ValueObjectBase
    {
        public Id Id { get; }
        public string Name { get; }
        public string ShortName { get; }
        public string NameInternational { get; }
        public string ShortNameInternational { get; }
        public string CodeInternational { get; }
        public string Website { get; }
        public int CompetitionWins { get; }
        public int CompetitionLosses { get; }
        public int ConferenceWins { get; }
        public int ConferenceLosses { get; }
        public TeamAdvantageDto TeamAdvantage { get; }
        public string LongCode { get; }
        public string ShortCode { get; }
        public TeamColor PrimaryColor { get; }
        public TeamColor SecondaryColor { get; }
        public bool IsExhibitionGame { get; }

        public TeamGeneralDetails(
            Id id,
            string name,
            string shortName,
            string longCode,
            string shortCode,
            string primaryColor,
            string secondaryColor,
            string nameInternational,
            string shortNameInternational,
            string codeInternational,
            string website,
            int competitionWins,
            int competitionLosses,
            int conferenceWins,
            int conferenceLosses,
            TeamAdvantageDto teamAdvantage,
            bool isExhibitionGame)
        {

            if (string.IsNullOrWhiteSpace(name))
            {
                ErrorCode.MissingTeamName.Throw(Properties.Resources.MissingTeamName);
            }

            if (string.IsNullOrWhiteSpace(shortName))
            {
                ErrorCode.MissingShortTeamName.Throw(Properties.Resources.MissingShortTeamName);
            }

            // External short code must be have exactly 3 characters
            if (string.IsNullOrWhiteSpace(shortCode) || shortCode.Length != 3)
            {
                // Exactly three characters after the blank check: "BOS" passes, "BO" or "BOST"
                // fails, "   " fails as blank, while " BO" passes because inner spaces count.
                ErrorCode.InvalidShortTeamCode.Throw(Properties.Resources.InvalidShortTeamCode);
            }

            // External long code must be have up to 6 characters
            if (!string.IsNullOrWhiteSpace(longCode) && longCode.Length > 6)
            {
                // The long code is optional; blank values skip the check, otherwise up to six
                // characters are allowed, so "BOSTON" passes and "BOSTONC" fails.
                ErrorCode.InvalidLongTeamCode.Throw(Properties.Resources.InvalidLongTeamCode);
            }

            Id = id;
            Name = name;
            ShortName = shortName;
            ShortCode = shortCode;
            LongCode = longCode;
            NameInternational = nameInternational;
            ShortNameInternational = shortNameInternational;
            CodeInternational = codeInternational;
            Website = website;
            CompetitionWins = competitionWins;
            CompetitionLosses = competitionLosses;
            ConferenceWins = conferenceWins;
            ConferenceLosses = conferenceLosses;
            TeamAdvantage = teamAdvantage;
            // A bad or null color string fails inside TeamColor, after the checks above, with a
            // format or null-reference error instead of an ErrorCode.
            PrimaryColor = new TeamColor(primaryColor);
            SecondaryColor = new TeamColor(secondaryColor);
            IsExhibitionGame = isExhibitionGame;
        }

        /// <summary>
        /// All seventeen properties are yielded, including the win and loss counters and the
        /// exhibition flag, so a change in any of them gives a different component sequence.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Id;
            yield return Name;
            yield return ShortCode;
            yield return ShortName;
            yield return LongCode;
            yield return NameInternational;
            yield return ShortNameInternational;
            yield return CodeInternational;
            yield return PrimaryColor;
            yield return SecondaryColor;
            yield return Website;
            yield return CompetitionWins;
            yield return CompetitionLosses;
            yield return ConferenceWins;
            yield return ConferenceLosses;
            yield return TeamAdvantage;
            yield return IsExhibitionGame;
        }
    }
}
