/*
 * Immutable description of a team: its identifiers, name, codes and colours, the exhibition flag,
 * a team advantage and two sets of win, loss and draw figures, all compared by value. The
 * constructor normalises two of the inputs so that equivalent teams compare equal however they
 * were supplied. Every property, including both statistics objects and the team advantage, takes
 * part in equality.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Extensions;

namespace QuadeTra.LiveStats.Football.Domain.Setup
{
    internal class TeamDetails : ValueObjectBase
    {
        public int DwhTeamId { get; }

        public string ExternalId { get; }

        public string Name { get; }

        public string ShortName { get; }

        public string ShortTeamCode { get; }

        public string LongTeamCode { get; }

        public string PrimaryColor { get; }

        public string SecondaryColor { get; }

        public bool IsExhibitionGame { get; }

        public TeamAdvantage TeamAdvantage { get; }

        public TeamStatistics CompetitionStatistics { get; }

        public TeamStatistics ConferenceStatistics { get; }

        public TeamDetails(
            int dwhTeamId,
            string externalId,
            string name,
            string shortName,
            string shortTeamCode,
            string longTeamCode,
            string primaryColor,
            string secondaryColor,
            bool isExhibitionGame,
            TeamAdvantage teamAdvantage,
            TeamStatistics competitionStatistics,
            TeamStatistics conferenceStatistics)
        {
            DwhTeamId = dwhTeamId;
            ExternalId = externalId;
            Name = name;
            // Passes a non-null short name through NonWhiteSpaceOrNull. A null short name stays
            // null.
            ShortName = shortName?.NonWhiteSpaceOrNull();
            // Upper-cased with the invariant culture so the result does not depend on the
            // machine's locale, for example "abc" becomes "ABC". A null code stays null.
            ShortTeamCode = shortTeamCode?.ToUpperInvariant();
            LongTeamCode = longTeamCode;
            PrimaryColor = primaryColor;
            SecondaryColor = secondaryColor;
            IsExhibitionGame = isExhibitionGame;
            TeamAdvantage = teamAdvantage;
            // Both statistics objects are stored as given, with no checks.
            CompetitionStatistics = competitionStatistics;
            ConferenceStatistics = conferenceStatistics;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return DwhTeamId;
            yield return ExternalId;
            yield return Name;
            yield return ShortName;
            yield return ShortTeamCode;
            yield return LongTeamCode;
            yield return PrimaryColor;
            yield return SecondaryColor;
            yield return TeamAdvantage;
            yield return IsExhibitionGame;
            yield return CompetitionStatistics;
            yield return ConferenceStatistics;
        }
    }
}
