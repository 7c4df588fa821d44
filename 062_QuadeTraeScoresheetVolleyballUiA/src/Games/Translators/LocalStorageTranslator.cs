/*
 * Converts pre-game setup data held in the V2 local-storage format into the UI aggregation setup
 * models: game details, ruleset, teams with players and coaches, and officials. It also converts
 * domain officials and disciplines back into V2. The methods are static and keep no state between
 * calls; the only shared data is a country list built once from CountryRegistry, which resolves
 * IOC codes when stored country data has none. Missing parts of the input usually become defaults
 * or empty values. An enum value with no mapping throws ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;
using QuadeTra.LiveStats.Countries;
using V2 = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;
using Official = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Official;
using OfficialType = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.OfficialType;
using Gender = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Gender;
using GameDetails = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.GameDetails;
using Staff = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Staff;
using StaffType = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.StaffType;
using TeamAdvantage = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.TeamAdvantage;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Translators
{
    public static class LocalStorageTranslator
    {
        /// <summary>
        /// A null setup still yields usable details, with ScheduledOn set to the current UTC time
        /// and every other property left at its default.
        /// </summary>
        public static GameDetails TranslateGameDetails(V2.GameSetup setupData)
        {
            if (setupData == null)
            {
                return new GameDetails { ScheduledOn = DateTime.UtcNow };
            }

            return new GameDetails
            {
                Number = setupData.Match?.Id.StatsEngineId is not null ? (int?)setupData.Match.Id.StatsEngineId : setupData.Match?.Number,
                CompetitionName = setupData.Competition?.Name?.Local,
                ScheduledOn = setupData.Match?.ScheduledTimeUtc ?? DateTime.UtcNow,
                IsNeutralVenue = setupData.Match?.AtNeutralVenue ?? false,
                IsConferenceGame = setupData.Match?.InConference ?? false,
                Venue = setupData.Venue?.Name?.Local,
                City = setupData.Venue?.City,
                CountryCode = TranslateCountryToIocCode(setupData.Venue?.Country),
                Court = setupData.Venue?.Court,
                PhaseName = setupData.Match?.PhaseName,
                Gender = TranslateGender(setupData.Competition?.Gender),
            };
        }

        /// <summary>
        /// Mutates the passed ruleset in place and returns the same instance; a null rules object
        /// returns it untouched. Point and Substitution on the ruleset are dereferenced, so they
        /// must be non-null.
        /// </summary>
        public static Ruleset TranslateRuleset(V2.Rules rules, Ruleset ruleset)
        {
            if (rules == null)
            {
                return ruleset;
            }

            // Each stored value overrides the incoming ruleset only when positive. For example,
            // NumberOfSets 3 replaces the existing value, while 0 or -1 keeps it, so an unset
            // stored field never wipes a default.
            ruleset.NumberOfSets = TranslateNumericRulesetValue(rules.NumberOfSets, ruleset.NumberOfSets);
            ruleset.Point.PointsToWinNormalSet = TranslateNumericRulesetValue(rules.PointsToWinSet, ruleset.Point.PointsToWinNormalSet);
            ruleset.Point.PointsToWinTiebreak = TranslateNumericRulesetValue(rules.PointsToWinTiebreak, ruleset.Point.PointsToWinTiebreak);
            ruleset.Point.TotalPointsForCourtSwitch = TranslateNumericRulesetValue(rules.PointsForCourtSwitch, ruleset.Point.TotalPointsForCourtSwitch);
            ruleset.Point.TotalPointsForCourtSwitchOnTiebreak = TranslateNumericRulesetValue(rules.PointsForCourtSwitchOnTiebreak, ruleset.Point.TotalPointsForCourtSwitchOnTiebreak);
            ruleset.Substitution.SubstitutionsAllowedPerSet = TranslateNumericRulesetValue(rules.SubstitutionsAllowedPerSet, ruleset.Substitution.SubstitutionsAllowedPerSet);

            return ruleset;
        }

        /// <summary>
        /// teamId is stamped on the team and passed down to every player and staff entry, so each
        /// one carries the side it belongs to.
        /// </summary>
        public static Models.Setup.Team TranslateTeam(V2.Team team, TeamId teamId)
        {
            if (team == null)
            {
                // Without stored data, the home/away side is inferred from the slot alone: TeamOne
                // becomes Home and any other TeamId becomes Away.
                return new Models.Setup.Team()
                {
                    TeamId = teamId,
                    TeamAdvantage = teamId == TeamId.TeamOne
                        ? TeamAdvantage.Home
                        : TeamAdvantage.Away
                };
            }

            return new Models.Setup.Team()
            {
                TeamId = teamId,
                Id = TranslateId(team.Id),
                Name = team.Name?.Local ?? string.Empty,
                ShortName = team.ShortName?.Local ?? string.Empty,
                ShortCode = team.ShortCode?.Local ?? string.Empty,
                CountryCode = TranslateCountryToIocCode(team.Country) ?? string.Empty,
                Color = team.Color,
                TeamAdvantage = team.IsHomeCompetitor ? TeamAdvantage.Home : TeamAdvantage.Away,
                IsExhibitionGame = team.IsExhibition,
                OverallRecord = TranslateTeamRecord(team.CompetitionStatistics),
                ConferenceRecord = TranslateTeamRecord(team.ConferenceStatistics),
                Players = team.Players.Select(x => TranslatePlayer(x, teamId)).ToArray(),
                Staff = team.Members.Where(x => x.MemberType == V2.TeamMemberType.Coach).Select(x => TranslateTeamMember(x, teamId)).ToArray()
            };
        }

        /// <summary>
        /// Reads V2 officials into UI officials. A null array gives an empty list, but each
        /// official's Name and Surname are dereferenced for their Local text.
        /// </summary>
        public static List<Official> TranslateOfficials(V2.Official[] officials)
        {
            if (officials == null)
            {
                return new List<Official>();
            }

            return officials.Select(official => new Official()
            {
                Id = TranslateId(official.Id),
                FirstName = official.Name.Local,
                LastName = official.Surname.Local,
                NationalityCode = TranslateCountryToIocCode(official.Nationality),
                OfficialType = TranslateOfficialType(official.OfficialType),
            }).ToList();
        }

        /// <summary>
        /// The reverse direction, as an extension on domain officials. It writes only first name,
        /// last name and official type into V2 and leaves Id and Nationality unset.
        /// </summary>
        public static V2.Official[] TranslateOfficials(this List<Domain.Shared.GameSetup.Official> officials)
        {
            return officials.Select(official => new V2.Official()
            {
                Name = new V2.EntityName { Local = official.FirstName },
                Surname = new V2.EntityName { Local = official.LastName },
                OfficialType = TranslateOfficialType(official.OfficialType),
            }).ToArray();
        }

        /// <summary>
        /// Male and Female map directly; null and any other V2 value become Mixed.
        /// </summary>
        public static Gender TranslateGender(V2.Gender? gender) =>
            gender switch
            {
                V2.Gender.Male => Gender.Male,
                V2.Gender.Female => Gender.Female,
                _ => Gender.Mixed
            };

        /// <summary>
        /// Null-tolerant: a null array gives an empty array instead of null, so callers can
        /// enumerate the result directly.
        /// </summary>
        public static Models.Setup.Player[] TranslatePlayers(V2.Player[] players, TeamId teamId)
        {
            return players?.Select(x => TranslatePlayer(x, teamId))?.ToArray() ?? Array.Empty<Models.Setup.Player>();
        }

        /// <summary>
        /// Players built here are always marked Active.
        /// </summary>
        private static Models.Setup.Player TranslatePlayer(V2.Player player, TeamId teamId)
        {
            return new Models.Setup.Player()
            {
                TeamId = teamId,
                Id = TranslateId(player.Id),
                Pno = player.Pno,
                FirstName = player.Name.Local,
                LastName = player.Surname.Local,
                NationalityCode = player.NationalityCodeIoc,
                UniformNumber = string.IsNullOrEmpty(player.ShirtNumber) ? null : int.Parse(player.ShirtNumber),
                IsStarter = player.IsStarter,
                Captain = player.IsCaptain,
                Active = true,
                PlayingPosition = TranslatePlayingPosition(player.PlayingPosition),
            };
        }

        private static Staff TranslateTeamMember(V2.TeamMember member, TeamId teamId)
        {
            return new Staff()
            {
                TeamId = teamId,
                Id = TranslateId(member.Id),
                FirstName = member.Name.Local,
                LastName = member.Surname.Local,
                NationalityCode = member.NationalityCodeIoc,
                StaffType = StaffType.Coach
            };
        }

        /// <summary>
        /// Null statistics give a null record, so OverallRecord and ConferenceRecord can each be
        /// absent on their own.
        /// </summary>
        private static TeamRecord TranslateTeamRecord(V2.TeamStatistics statistics)
        {
            if (statistics == null)
            {
                return null;
            }

            return new()
            {
                Wins = statistics.Wins,
                Losses = statistics.Losses,
            };
        }

        /// <summary>
        /// Treats zero and negatives as "not set": for example, (15, 25) returns 15 and (0, 25)
        /// returns 25.
        /// </summary>
        private static int TranslateNumericRulesetValue(int rulesetValue, int defaultValue)
        {
            return rulesetValue > 0 ? rulesetValue : defaultValue;
        }

        /// <summary>
        /// Returns null when the country is null or all three of its fields are blank. A stored IOC
        /// code wins outright. Otherwise a non-blank two-letter code is matched against the
        /// registry's ISO two-letter codes. Only when that code is blank is the name matched.
        /// Matching uses exact, case-sensitive string equality, and no match returns null.
        /// </summary>
        private static string TranslateCountryToIocCode(V2.Country country)
        {
            if (country == null || (string.IsNullOrWhiteSpace(country.IocCode) && string.IsNullOrWhiteSpace(country.TwoLetterCode) && string.IsNullOrWhiteSpace(country.Name)))
            {
                return null;
            }

            if (!string.IsNullOrWhiteSpace(country.IocCode))
            {
                return country.IocCode;
            }
            else if (string.IsNullOrWhiteSpace(country.TwoLetterCode))
            {
                // Reached only when IocCode and TwoLetterCode are both blank, so Name is non-blank
                // here because of the first check.
                return _countryList.FirstOrDefault(x => x.Name == country.Name)?.IocCode;
            }
            else
            {
                // A two-letter code takes priority over the name. If the code finds no registry
                // entry, null is returned and the name is never tried.
                return _countryList.FirstOrDefault(x => x.IsoTwoLetterCode == country.TwoLetterCode)?.IocCode;
            }
        }

        private static Models.Setup.PlayingPosition? TranslatePlayingPosition(V2.PlayingPosition? playingPosition)
        {
            // A null position stays null. Any V2 value outside the six listed throws and is not
            // silently dropped.
            return playingPosition switch
            {
                V2.PlayingPosition.OutsideHitter => Models.Setup.PlayingPosition.OutsideHitter,
                V2.PlayingPosition.Libero => Models.Setup.PlayingPosition.Libero,
                V2.PlayingPosition.MiddleBlocker => Models.Setup.PlayingPosition.MiddleBlocker,
                V2.PlayingPosition.Opposite => Models.Setup.PlayingPosition.Opposite,
                V2.PlayingPosition.Setter => Models.Setup.PlayingPosition.Setter,
                V2.PlayingPosition.Universal => Models.Setup.PlayingPosition.Universal,
                null => null,
                _ => throw new ArgumentOutOfRangeException(nameof(playingPosition), playingPosition, $"Not supported playing position: {playingPosition}.")
            };
        }

        /// <summary>
        /// This mapping and the reverse one must stay mirrored so a round trip keeps the type.
        /// </summary>
        private static V2.OfficialType TranslateOfficialType(Domain.Shared.GameSetup.OfficialType type)
        {
            // Any domain type outside the nine listed throws, so a newly added domain official
            // type fails here until it is mapped.
            return type switch
            {
                Domain.Shared.GameSetup.OfficialType.FirstReferee => V2.OfficialType.FirstReferee,
                Domain.Shared.GameSetup.OfficialType.SecondReferee => V2.OfficialType.SecondReferee,
                Domain.Shared.GameSetup.OfficialType.Scorer => V2.OfficialType.Scorer,
                Domain.Shared.GameSetup.OfficialType.Assistant => V2.OfficialType.Assistant,
                Domain.Shared.GameSetup.OfficialType.Challenge => V2.OfficialType.Challenge,
                Domain.Shared.GameSetup.OfficialType.FirstLineJudge => V2.OfficialType.FirstLineJudge,
                Domain.Shared.GameSetup.OfficialType.SecondLineJudge => V2.OfficialType.SecondLineJudge,
                Domain.Shared.GameSetup.OfficialType.ThirdLineJudge => V2.OfficialType.ThirdLineJudge,
                Domain.Shared.GameSetup.OfficialType.FourthLineJudge => V2.OfficialType.FourthLineJudge,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, $"Not supported official type {type}.")
            };
        }

        private static OfficialType? TranslateOfficialType(V2.OfficialType? type)
        {
            // Null passes through as null, so an official without a type keeps a null OfficialType
            // instead of throwing.
            return type switch
            {
                V2.OfficialType.FirstReferee => OfficialType.FirstReferee,
                V2.OfficialType.SecondReferee => OfficialType.SecondReferee,
                V2.OfficialType.Scorer => OfficialType.Scorer,
                V2.OfficialType.Assistant => OfficialType.Assistant,
                V2.OfficialType.Challenge => OfficialType.Challenge,
                V2.OfficialType.FirstLineJudge => OfficialType.FirstLineJudge,
                V2.OfficialType.SecondLineJudge => OfficialType.SecondLineJudge,
                V2.OfficialType.ThirdLineJudge => OfficialType.ThirdLineJudge,
                V2.OfficialType.FourthLineJudge => OfficialType.FourthLineJudge,
                null => null,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, $"Not supported official type {type}.")
            };
        }

        /// <summary>
        /// Domain-to-V2 direction, as an extension method, covering Snow, Beach and Indoor; any
        /// other value throws.
        /// </summary>
        public static V2.Discipline TranslateDiscipline(this VolleyballDiscipline discipline)
        {
            return discipline switch
            {
                VolleyballDiscipline.Snow => V2.Discipline.Snow,
                VolleyballDiscipline.Beach => V2.Discipline.Beach,
                VolleyballDiscipline.Indoor => V2.Discipline.Indoor,
                _ => throw new ArgumentOutOfRangeException(nameof(discipline), discipline, $"Not supported discipline {discipline}.")
            };
        }

        public static VolleyballDiscipline TranslateDiscipline(this V2.Discipline? discipline)
        {
            // A null discipline does not match any constant arm and falls into the default arm, so
            // it throws ArgumentOutOfRangeException just as an unmapped value would.
            return discipline switch
            {
                V2.Discipline.Snow => VolleyballDiscipline.Snow,
                V2.Discipline.Beach => VolleyballDiscipline.Beach,
                V2.Discipline.Indoor => VolleyballDiscipline.Indoor,
                _ => throw new ArgumentOutOfRangeException(nameof(discipline), discipline, null)
            };
        }

        /// <summary>
        /// Copies all three identifiers field by field into a new Id, so the result does not share
        /// an instance with the V2 source.
        /// </summary>
        public static Models.Setup.Id TranslateId(this V2.Id source) =>
            new()
            {
                QuadeTraId = source.QuadeTraId,
                StatsEngineId = source.StatsEngineId,
                StatsEngineExternalId = source.StatsEngineExternalId,
            };

        /// <summary>
        /// Loaded once when the class is first used and shared by every country lookup. It is
        /// read-only here, so repeated translations search the same array.
        /// </summary>
        private static readonly QuadeTra.LiveStats.Countries.Country[] _countryList = new CountryRegistry()
            .GetAllCountries();
    }
}
