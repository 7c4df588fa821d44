/*
 * Copies fields of the ALTAVEL game DTOs and the data-warehouse details onto the TV-feed messages,
 * with one extension method per message part. Each method writes straight onto the message it is
 * given and returns nothing, so the caller builds the message first and then applies the methods
 * to it. Two pairs of overloads share the work. The two team-detail overloads set separate fields.
 * The two match-information overloads both write the competition name, so the one applied last
 * decides it.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;
using UnitsConverter = QuadeTra.LiveStats.Basketball.Aggregators.Common.UnitsConverter;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Extensions
{
    using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;

    /// <summary>
    /// Fills the TV-feed messages from the ALTAVEL event payloads and data-warehouse fixture, field for
    /// field as the messages fill themselves from the basketball ones.
    /// </summary>
    public static class MessageUpdateExtensions
    {
        /// <summary>
        /// MatchTime is set only when both period info and game rules are present; actual time and
        /// clock are always updated.
        /// </summary>
        public static void SetGameTime(this ActionMessage message, GameActionTimeInfoDto gameTime, GameRulesInfoDto gameRules)
        {
            // Without period info, PeriodType and Period keep whatever the message already held,
            // and no match time is worked out even when rules are given.
            if (gameTime.Period != null)
            {
                message.PeriodType = gameTime.Period.IsOvertime.ToPeriodType();
                message.Period = gameTime.Period.Number;
                if (gameRules != null)
                {
                    message.MatchTime = new GameTime(gameTime, gameRules).MatchTime;
                }
            }

            message.TimeActual = gameTime.ActualTimeUtc.ToDataContractFormat();
            message.SetGameClockTime(gameTime.GameTime);
        }

        public static void SetLocation(this ActionMessage message, CourtLocationInfoDto location)
        {
            // A missing location leaves X, Y and Area as they were, so an action without a court
            // spot keeps whatever the message carried before.
            if (location == null)
            {
                return;
            }

            message.X = location.X;
            message.Y = location.Y;
            message.Area = location.Area.ToActionArea();
        }

        /// <summary>
        /// Names are mapped across: Surname goes to FamilyName and Name to FirstName. Pno takes the
        /// player id and PersonId takes the DTO's ExternalId. The message's own ExternalId takes
        /// the data-warehouse id, so the two external ids must not be swapped when editing.
        /// </summary>
        public static void UpdateFrom(this TeamsMessagePlayer player, PlayerInfoDto playerDto)
        {
            player.Pno = playerDto.PlayerId;
            player.PersonId = playerDto.ExternalId;
            player.FamilyName = playerDto.Surname;
            player.FirstName = playerDto.Name;
            player.InternationalFirstName = playerDto.InternationalName;
            player.InternationalFamilyName = playerDto.InternationalSurname;
            player.ScoreboardName = playerDto.ScoreboardName;
            player.TvName = playerDto.TvName;
            player.NickName = playerDto.Nickname;
            player.DateOfBirth = playerDto.Dob;
            // A height the converter returns as null is written as the default of its value type,
            // zero, rather than left unset.
            player.Height = UnitsConverter.GetHeightInCentimeters(playerDto.Height).GetValueOrDefault();
            player.ExternalId = playerDto.DwhExternalId;
            player.ShirtNumber = playerDto.ShirtNumber;
            player.PlayingPosition = playerDto.Position;
            player.IsCaptain = playerDto.IsCaptain.ToDataContractFormat();
            player.Nationality = playerDto.Nationality;
            player.NationalityCode = playerDto.NationalityCode;
            player.NationalityCodeIoc = playerDto.NationalityCodeIoc;
        }

        /// <summary>
        /// This overload sets the names, codes and website, and the overload for Details sets the
        /// ids, country and logo. No field is written by both, so the two can be applied in either
        /// order.
        /// </summary>
        public static void Update(this TeamsMessageDetail detail, TeamGeneralInfoDto teamDetails)
        {
            // TeamId comes from the data-warehouse team id. The short name becomes the nickname,
            // and the short code becomes the team code.
            detail.TeamId = teamDetails.DwhTeamId;
            detail.TeamName = teamDetails.Name;
            detail.TeamNameInternational = teamDetails.NameInternational;
            detail.TeamNickname = teamDetails.ShortName;
            detail.TeamNicknameInternational = teamDetails.ShortNameInternational;
            detail.TeamCode = teamDetails.ShortCode;
            detail.TeamCodeLong = teamDetails.LongCode;
            detail.TeamCodeInternational = teamDetails.CodeInternational;
            detail.Website = teamDetails.Website;
        }

        public static void Update(this TeamsMessageDetail detail, Details teamDetails)
        {
            detail.ExternalId = teamDetails.ExternalId;
            detail.InternationalReference = teamDetails.InternationalReference;
            detail.CountryCode = teamDetails.CountryCode;
            detail.CountryCodeIoc = teamDetails.CountryCodeIoc;
            detail.Country = teamDetails.Country;
            // A missing logo writes null over any logo already on the message.
            detail.Logo = teamDetails.Logo?.Translate();
        }

        /// <summary>
        /// Competition, Match and Venue must already exist on the message, because this method only
        /// fills their fields.
        /// </summary>
        public static void Update(this MatchInformationMessage message, GeneralGameInfoDto gameDetails)
        {
            message.Competition.CompetitionName = gameDetails.CompetitionName;

            // An unscheduled game gets an empty match time instead of null.
            message.Match.MatchTime = gameDetails.ScheduledOn?.ToDataContractFormat() ?? "";
            message.Match.MatchNumber = gameDetails.Number;
            message.Match.Externalid = gameDetails.ExternalId;

            message.Venue.VenueName = gameDetails.Venue;
            message.Venue.VenueNameInternational = gameDetails.VenueNameInternational;
            message.Venue.Country = gameDetails.Country;
            // City goes into Suburb, and the court name goes into SurfaceName.
            message.Venue.Suburb = gameDetails.City;
            message.Venue.SurfaceName = gameDetails.Court;
        }

        /// <summary>
        /// A null section leaves its part of the message as it was.
        /// </summary>
        public static void Update(this MatchInformationMessage message, MatchInformation gameDetails)
        {
            if (gameDetails == null)
            {
                return;
            }

            var competition = gameDetails.Competition;
            if (competition != null)
            {
                // This writes the same CompetitionName as the GeneralGameInfoDto overload, so when
                // both run the later call wins.
                message.Competition.CompetitionName = competition.CompetitionName;
                message.Competition.CompetitionAbbreviation = competition.CompetitionAbbrev;
                message.Competition.CompetitionNameInternational = competition.CompetitionNameInternational;
                message.Competition.CompetitionAbbreviationInternational = competition.CompetitionAbbrevInternational;
                message.Competition.CompetitionId = competition.CompetitionId;
                message.Competition.ExternalId = competition.ExternalId;
                message.Competition.Twitter = competition.Twitter;
                // Numeric values missing in the source become zero. Each enum whose source value
                // is missing becomes the member with value zero; for example, a null Standard
                // gives (CompetitionStandard)0.
                message.Competition.Year = competition.Year ?? 0;
                message.Competition.Standard = (CompetitionStandard)(competition.Standard?.Translate() ?? 0);
                message.Competition.Gender = (CompetitionGender)(competition.Gender?.Translate() ?? 0);
                message.Competition.AgeGroup = (CompetitionAgeGroup)(competition.AgeGroup?.Translate() ?? 0);
            }

            var match = gameDetails.Match;
            if (match != null)
            {
                // A null match type likewise falls back to the MatchType with value zero, and a
                // missing pool number falls back to 0.
                message.Match.MatchType = (MatchType)(match.MatchType?.Translate() ?? 0);
                message.Match.MatchName = match.MatchName;
                message.Match.PhaseName = match.PhaseName;
                message.Match.PoolNumber = match.PoolNumber ?? 0;
                message.Match.RoundDescription = match.RoundDescription;
                message.Match.RoundNumber = match.RoundNumber;
                message.Match.TwitterHashtag = match.TwitterHashtag;
                message.Match.MatchId = match.MatchId;
            }

            var venue = gameDetails.Venue;
            if (venue != null)
            {
                message.Venue.VenueCode = venue.VenueCode;
                message.Venue.VenueNickname = venue.VenueNickname;
                message.Venue.VenueId = venue.VenueId.ToString();
                message.Venue.VenueCodeInternational = venue.VenueCodeInternational;
                message.Venue.VenueNicknameInternational = venue.VenueNicknameInternational;
                message.Venue.ExternalId = venue.ExternalId;
                message.Venue.CountryCode = venue.CountryCode;
                message.Venue.CountryCodeIoc = venue.CountryCodeIoc;
                message.Venue.Latitude = venue.Latitude;
                message.Venue.Longitude = venue.Longitude;
                message.Venue.SeatingCapacity = venue.SeatingCapacity;
                message.Venue.Timezone = venue.Timezone;
            }

            var league = gameDetails.League;
            if (league != null)
            {
                // The league section writes to message.League, which only this overload fills.
                message.League.LeagueName = league.LeagueName;
                message.League.LeagueAbbreviation = league.LeagueAbbrev;
                message.League.LeagueNameInternational = league.LeagueNameInternational;
                message.League.LeagueAbbreviationInternational = league.LeagueAbbrevInternational;
                message.League.ExternalId = league.ExternalId;
                message.League.CountryCode = league.CountryCode;
                message.League.CountryCodeIoc = league.CountryCodeIoc;
                message.League.Country = league.Country;
                message.League.GeographicRegion = (LeagueGeographicRegion)(league.GeographicRegion?.Translate() ?? 0);
                message.League.Logo = league.Logo?.Translate();
            }
        }
    }
}
