/*
 * Copies stored match details into an existing match information message in place, section by
 * section: competition, match, venue and league. Each section helper throws when the message
 * section is null. It skips its section when the stored details are null, so that section keeps
 * its previous values. Within a section, most missing strings become empty, missing ids become -1,
 * missing numbers 0 and missing flags false. Enumerated values go through PreMatchTranslator.
 */
using System;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Translators;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Extensions
{
    public static class MatchInformationMessageExtensions
    {
        /// <summary>
        /// gameDetails must be non-null because its sections are read directly. A null message is
        /// rejected before anything is changed.
        /// </summary>
        public static void Update(this MatchInformationMessage matchInformationMessage, MatchInformation gameDetails)
        {
            if (matchInformationMessage is null)
            {
                throw new ArgumentNullException(nameof(matchInformationMessage));
            }

            // Sections are updated in this fixed order. An exception in one stops the rest and
            // leaves the earlier sections already updated.
            UpdateCompetition(matchInformationMessage.Competition, gameDetails.Competition);
            UpdateMatch(matchInformationMessage.Match, gameDetails.Match);
            UpdateVenue(matchInformationMessage.Venue, gameDetails.Venue);
            UpdateLeague(matchInformationMessage.League, gameDetails.League);
        }

        private static void UpdateCompetition(this MatchInformationMessageCompetition competition,
            Competition competitionDetails)
        {
            if (competition is null)
            {
                throw new ArgumentNullException(nameof(competition));
            }

            if (competitionDetails is null)
            {
                return;
            }

            competition.CompetitionName = competitionDetails.CompetitionName ?? string.Empty;
            competition.CompetitionAbbreviation = competitionDetails.CompetitionAbbrev ?? string.Empty;
            competition.CompetitionNameInternational = competitionDetails.CompetitionNameInternational ?? string.Empty;
            competition.CompetitionAbbreviationInternational = competitionDetails.CompetitionAbbrevInternational ?? string.Empty;
            // A missing stats engine id is written as -1 and cast to int. Id itself must be
            // non-null.
            competition.CompetitionId = (int)(competitionDetails.Id.StatsEngineId ?? -1);
            competition.ExternalId = competitionDetails.Id.StatsEngineExternalId ?? string.Empty;
            competition.Twitter = competitionDetails.Twitter ?? string.Empty;
            competition.Year = competitionDetails.Year ?? 0;
            // Standard, gender and age group are mapped to message values by PreMatchTranslator.
            competition.Standard = PreMatchTranslator.Translate(competitionDetails.Standard);
            competition.Gender = PreMatchTranslator.Translate(competitionDetails.Gender);
            competition.AgeGroup = PreMatchTranslator.Translate(competitionDetails.AgeGroup);
        }

        private static void UpdateMatch(this MatchInformationMessageMatch match, Match matchDetails)
        {
            if (match is null)
            {
                throw new ArgumentNullException(nameof(match));
            }

            if (matchDetails is null)
            {
                return;
            }

            match.MatchType = PreMatchTranslator.Translate(matchDetails.MatchType);
            match.MatchName = matchDetails.MatchName ?? string.Empty;
            match.PhaseName = matchDetails.PhaseName ?? string.Empty;
            match.PoolNumber = matchDetails.PoolNumber ?? 0;
            match.RoundDescription = matchDetails.RoundDescription ?? string.Empty;
            match.RoundNumber = matchDetails.RoundNumber ?? string.Empty;
            match.TwitterHashTag = matchDetails.TwitterHashTag ?? string.Empty;
            // As with the competition, a missing match id becomes -1.
            match.MatchId = (int)(matchDetails.Id.StatsEngineId ?? -1);
            match.ExternalId = matchDetails.Id.StatsEngineExternalId ?? string.Empty;
            match.InConference = matchDetails.IsConferenceGame ?? false;
        }

        private static void UpdateVenue(this MatchInformationMessageVenue venue, Venue venueDetails)
        {
            if (venue is null)
            {
                throw new ArgumentNullException(nameof(venue));
            }

            if (venueDetails is null)
            {
                return;
            }

            // Unlike the other sections, the venue id is a string, so a missing id becomes "-1".
            venue.VenueId = (venueDetails.Id.StatsEngineId ?? -1).ToString();
            venue.ExternalId = venueDetails.Id.StatsEngineExternalId ?? string.Empty;
            venue.VenueCode = venueDetails.VenueCode ?? string.Empty;
            venue.VenueNickname = venueDetails.VenueNickname ?? string.Empty;
            venue.VenueCodeInternational = venueDetails.VenueCodeInternational ?? string.Empty;
            venue.VenueNicknameInternational = venueDetails.VenueNicknameInternational ?? string.Empty;
            venue.CountryCode = venueDetails.CountryCode ?? string.Empty;
            venue.CountryCodeIoc = venueDetails.CountryCodeIoc ?? string.Empty;

            // Missing coordinates and seating capacity become 0.
            venue.Latitude = venueDetails.Latitude ?? 0;
            venue.Longitude = venueDetails.Longitude ?? 0;
            venue.SeatingCapacity = venueDetails.SeatingCapacity ?? 0;
            venue.Timezone = venueDetails.Timezone ?? string.Empty;
        }

        private static void UpdateLeague(this MatchInformationMessageLeague league, League leagueDetails)
        {
            if (league is null)
            {
                throw new ArgumentNullException(nameof(league));
            }

            if (leagueDetails is null)
            {
                return;
            }

            league.LeagueId = (int)(leagueDetails.Id.StatsEngineId ?? -1);
            league.ExternalId = leagueDetails.Id.StatsEngineExternalId ?? string.Empty;
            league.LeagueName = leagueDetails.LeagueName ?? string.Empty;
            // Both abbreviation fields are copied as they are, so they stay null when the details
            // have none.
            league.LeagueAbbreviation = leagueDetails.LeagueAbbrev;
            league.LeagueNameInternational = leagueDetails.LeagueNameInternational ?? string.Empty;
            league.LeagueAbbreviationInternational = leagueDetails.LeagueAbbrevInternational;
            league.CountryCode = leagueDetails.CountryCode ?? string.Empty;
            league.CountryCodeIoc = leagueDetails.CountryCodeIoc ?? string.Empty;
            league.Country = leagueDetails.Country ?? string.Empty;
            // A present region is translated, then converted through its integer value into
            // LeagueGeographicRegion. An absent region becomes the enum value whose integer is 0.
            league.GeographicRegion = (LeagueGeographicRegion)(leagueDetails.GeographicRegion.HasValue
                ? (int)PreMatchTranslator.Translate(leagueDetails.GeographicRegion.Value)
                : 0);
            league.Logo = PreMatchTranslator.Translate(leagueDetails.Logo);
        }
    }
}
