/*
 * Converts a pre-match fixture contract into the local GameSetup model used for pre-game storage.
 * The public Translate works from the top down: it picks the two teams, then passes each
 * sub-record to a private Translate overload chosen by parameter type. Those overloads share small
 * helpers that wrap ids, local and international names, and country codes. No state is kept
 * between calls, and every method builds new objects from its input. The enum mappings throw on
 * values they do not list, except gender, so one unsupported discipline, official, staff or
 * position type aborts the whole translation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData;
using DataContracts = QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts;
using DiscType = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.Discipline;
using OfficialType = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.OfficialType;
using Player = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.Player;
using Venue = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.Venue;
using Match = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.Match;
using Team = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.Team;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine
{
    public static class PreMatchDataTranslator
    {
        /// <summary>
        /// Entry point. A null fixture gives null, and any missing nested record becomes a null
        /// section in the result rather than an error.
        /// </summary>
        public static GameSetup Translate(DataContracts.Fixture fixture)
        {
            if (fixture == null)
            {
                return null;
            }

            (DataContracts.Team teamOne, DataContracts.Team teamTwo) = GetFixtureTeams(fixture.MatchInformation?.Teams?.Teams);

            GameSetup setup = new GameSetup
            {
                Competition = Translate(fixture.MatchInformation?.Competition),
                Venue = Translate(fixture.MatchInformation?.Venue),
                Match = Translate(fixture.MatchInformation?.Match),
                League = Translate(fixture.MatchInformation?.League),
                Discipline = Translate(fixture.Setup?.Discipline ?? default),
                Rules = Translate(fixture.Setup)
            };

            // Officials are sorted by StaffOrder before translation, so the stored order follows
            // the source's staff ordering rather than array order. A missing officials array
            // leaves Officials null instead of empty.
            setup.Officials = fixture.Officials?
                .OrderBy(o => o.StaffOrder, StaffOrderComparer.Instance)
                .Select(Translate)
                .ToArray();

            setup.TeamOne = Translate(teamOne);
            setup.TeamTwo = Translate(teamTwo);

            return setup;
        }

        /// <summary>
        /// Returns the text inside the first pair of parentheses in the venue name. For example,
        /// "City Arena (Court 2)" gives "Court 2", and a name with no parenthesised text gives
        /// null.
        /// </summary>
        public static string GetCourtFromVenueName(string venueName)
        {
            if (string.IsNullOrEmpty(venueName))
            {
                return null;
            }

            // The lookbehind and lookahead keep the parentheses out of the value. The lazy
            // quantifier stops at the first closing bracket, so "A (x) (y)" gives "x". Empty
            // brackets "()" do not match.
            System.Text.RegularExpressions.Match matchResult = Regex.Match(venueName, @"(?<=\().+?(?=\))");

            // A failed Regex.Match has no captures, so this is the no-match case.
            if (matchResult.Captures.Count == 0)
            {
                return null;
            }

            return matchResult.Value;
        }

        /// <summary>
        /// Prefers explicit TeamNumber values of 1 and 2, then fills a missing slot with another
        /// team from the array by reference inequality.
        /// </summary>
        private static (DataContracts.Team first, DataContracts.Team second) GetFixtureTeams(DataContracts.Team[] teams)
        {
            if (teams == null)
            {
                return (null, null);
            }

            DataContracts.Team teamOne = teams.FirstOrDefault(x => x.TeamNumber == 1);
            DataContracts.Team teamTwo = teams.FirstOrDefault(x => x.TeamNumber == 2);

            // Example: two teams both numbered 0. Neither lookup matches, so team one becomes the
            // first entry, and the next line makes team two the first entry that is not team one.
            // If only a team numbered 2 exists, team one stays null.
            teamOne = teamOne ?? teams.FirstOrDefault(t => t != teamTwo);
            // Team two is filled only when team one was found. This keeps a lone team from landing
            // in both slots.
            teamTwo = teamTwo == null && teamOne != null ? teams.FirstOrDefault(t => t != teamOne) : teamTwo;

            return (teamOne, teamTwo);
        }

        /// <summary>
        /// Players and staff are translated even when Details is missing. Only the identity, name,
        /// country, flags and statistics depend on Details.
        /// </summary>
        private static Team Translate(DataContracts.Team source)
        {
            if (source == null)
            {
                return null;
            }

            Team target = new Team
            {
                Players = source.Players?
                                .Select(Translate)
                                .OrderBy(p => string.IsNullOrEmpty(p.ShirtNumber))
                                .ThenBy(p => int.TryParse(p.ShirtNumber, out int number) ? number : int.MaxValue)
                                .ToArray()
                          ?? new Player[0],
                Members = source.Staff?
                                .OrderBy(s => s.StaffOrder, StaffOrderComparer.Instance)
                                .Where(s => s.StaffType.GetValueOrDefault() != DataContracts.TeamStaffType.Captain)
                                .Select(Translate)
                                .ToArray()
                          ?? new TeamMember[0]
            };

            // Runs on the sorted, translated players, so the flag is set on the objects stored in
            // the team.
            AssignTeamCaptain(target.Players, source.Staff);

            DataContracts.TeamDetails teamDetails = source.Details;

            if (teamDetails == null)
            {
                return target;
            }

            target.TeamId = GetEntityId(teamDetails.Id, teamDetails.ExternalId);
            target.Name = GetEntityName(teamDetails.Name, teamDetails.InternationalName);
            target.ShortName = GetEntityName(teamDetails.Nickname, teamDetails.InternationalNickname);
            target.ShortCode = GetEntityName(teamDetails.Code, teamDetails.InternationalCode);
            target.Country = GetCountry(teamDetails.CountryCode, teamDetails.CountryCodeIoc, teamDetails.Country);
            target.IsHomeCompetitor = teamDetails.IsHomeCompetitor;
            target.IsExhibition = teamDetails.IsExhibition;

            target.CompetitionStatistics = GetTeamStatistics(source.CompetitionStatistics);
            target.ConferenceStatistics = GetTeamStatistics(source.ConferenceStatistics);

            return target;
        }

        /// <summary>
        /// Copies the player fields directly. Names, ids and nationality go through the shared
        /// wrapper helpers, so each keeps both its local and international form.
        /// </summary>
        private static Player Translate(PreMatch.DataContracts.Player source)
        {
            if (source == null)
            {
                return null;
            }

            Player target = new Player
            {
                PersonId = GetEntityId(source.PersonId, source.ExternalId),
                Name = GetEntityName(source.FirstName, source.InternationalFirstName),
                Surname = GetEntityName(source.FamilyName, source.InternationalFamilyName),
                Nationality = GetCountry(source.NationalityCode, source.NationalityCodeIoc, source.Nationality),
                ShirtNumber = source.ShirtNumber,
                TvName = source.TvName,
                Pno = source.Pno,
                IsStarter = source.IsStarter,
                PlayingPosition = Translate(source.PlayingPosition),
                DateOfBirth = source.DateOfBirth,
                NationalityCode = source.NationalityCode,
                NationalityCodeIoc = source.NationalityCodeIoc
            };

            return target;
        }

        /// <summary>
        /// The official role is set here, and the shared person fields are filled by
        /// TranslateStaff.
        /// </summary>
        private static Official Translate(PreMatch.DataContracts.Official source)
        {
            if (source == null)
            {
                return null;
            }

            Official target = new Official
            {
                OfficialType = Translate(source.StaffType)
            };

            return TranslateStaff(source, target);
        }

        /// <summary>
        /// Same pattern as officials. A missing staff type gives a null MemberType rather than
        /// throwing.
        /// </summary>
        private static TeamMember Translate(DataContracts.TeamStaff source)
        {
            if (source == null)
            {
                return null;
            }

            TeamMember target = new TeamMember
            {
                MemberType = Translate(source.StaffType)
            };

            return TranslateStaff(source, target);
        }

        /// <summary>
        /// Shared by Official and TeamMember through the Person constraint. It fills the common
        /// person fields on the given target and returns that same object, so callers can return it
        /// directly.
        /// </summary>
        private static TTarget TranslateStaff<TTarget>(DataContracts.Staff source, TTarget target)
            where TTarget : Person
        {
            target.PersonId = GetEntityId(source.PersonId, source.ExternalId);
            target.Name = GetEntityName(source.FirstName, source.InternationalFirstName);
            target.Surname = GetEntityName(source.FamilyName, source.InternationalFamilyName);
            target.Nationality = GetCountry(source.NationalityCode, source.NationalityCodeIoc, source.Nationality);
            target.NationalityCode = source.NationalityCode;
            target.NationalityCodeIoc = source.NationalityCodeIoc;
            target.ShirtNumber = source.ShirtNumber;
            target.TvName = source.TvName;
            return target;
        }

        private static DiscType Translate(DataContracts.Discipline discipline)
        {
            switch (discipline)
            {
                case DataContracts.Discipline.Snow:
                    return DiscType.Snow;
                case DataContracts.Discipline.Beach:
                    return DiscType.Beach;
                case DataContracts.Discipline.Indoor:
                    // Indoor is a known source value, but it throws here, so a fixture with this
                    // discipline cannot be translated at all.
                    throw new NotSupportedException("Indoor discipline is not yet supported.");
                default:
                    throw new ArgumentOutOfRangeException(nameof(discipline), discipline, null);
            }
        }

        /// <summary>
        /// One-to-one mapping. Any official type not listed throws, which fails the whole fixture's
        /// Translate call.
        /// </summary>
        private static OfficialType Translate(DataContracts.OfficialType staffType)
        {
            switch (staffType)
            {
                case DataContracts.OfficialType.FirstReferee:
                    return OfficialType.FirstReferee;
                case DataContracts.OfficialType.SecondReferee:
                    return OfficialType.SecondReferee;
                case DataContracts.OfficialType.Scorer:
                    return OfficialType.Scorer;
                case DataContracts.OfficialType.FirstLineJudge:
                    return OfficialType.FirstLineJudge;
                case DataContracts.OfficialType.SecondLineJudge:
                    return OfficialType.SecondLineJudge;
                case DataContracts.OfficialType.ThirdLineJudge:
                    return OfficialType.ThirdLineJudge;
                case DataContracts.OfficialType.FourthLineJudge:
                    return OfficialType.FourthLineJudge;
                case DataContracts.OfficialType.Assistant:
                    return OfficialType.Assistant;
                case DataContracts.OfficialType.Challenge:
                    return OfficialType.Challenge;
                default:
                    throw new ArgumentOutOfRangeException(nameof(staffType), staffType, null);
            }
        }

        /// <summary>
        /// A missing staff type maps to a null member type, so only a present but unlisted type
        /// reaches the throwing overload.
        /// </summary>
        private static TeamMemberType? Translate(DataContracts.TeamStaffType? source)
        {
            return source.HasValue ? Translate(source.Value) : new TeamMemberType?();
        }

        /// <summary>
        /// The head coach and coach both map to Coach. The assistant coach maps to AssistantCoach.
        /// Any other type throws, so a new source type fails the translation until it is added
        /// here.
        /// </summary>
        private static TeamMemberType Translate(DataContracts.TeamStaffType source)
        {
            switch (source)
            {
                case DataContracts.TeamStaffType.HeadCoach:
                case DataContracts.TeamStaffType.Coach:
                    return TeamMemberType.Coach;
                case DataContracts.TeamStaffType.AssistantCoach:
                    return TeamMemberType.AssistantCoach;
                case DataContracts.TeamStaffType.Captain:
                    return TeamMemberType.Captain;
                default:
                    throw new ArgumentOutOfRangeException(nameof(source), source, string.Format("Not supported team staff type: {0}.", source));
            }
        }

        /// <summary>
        /// One-to-one mapping of playing positions. An unlisted position throws and fails the
        /// translation of the whole team.
        /// </summary>
        private static PlayingPosition Translate(DataContracts.PlayingPosition source)
        {
            switch (source)
            {
                case DataContracts.PlayingPosition.Opposite:
                    return PlayingPosition.Opposite;
                case DataContracts.PlayingPosition.OutsideHitter:
                    return PlayingPosition.OutsideHitter;
                case DataContracts.PlayingPosition.MiddleBlocker:
                    return PlayingPosition.MiddleBlocker;
                case DataContracts.PlayingPosition.Setter:
                    return PlayingPosition.Setter;
                case DataContracts.PlayingPosition.Libero:
                    return PlayingPosition.Libero;
                case DataContracts.PlayingPosition.Universal:
                    return PlayingPosition.Universal;
                default:
                    throw new ArgumentOutOfRangeException(nameof(source), source, null);
            }
        }

        /// <summary>
        /// City is taken from the source's suburb field, and Court is derived from the
        /// parenthesised part of the local venue name only, not the international name.
        /// </summary>
        private static Venue Translate(DataContracts.Venue source)
        {
            if (source == null)
            {
                return null;
            }

            return new Venue
            {
                VenueId = GetEntityId(source.VenueId, source.ExternalId),
                Name = GetEntityName(source.VenueName, source.VenueNameInternational),
                NickName = GetEntityName(source.VenueNickname, source.VenueNicknameInternational),
                Code = GetEntityName(source.VenueCode, source.VenueCodeInternational),
                Country = GetCountry(source.CountryCode, source.CountryCodeIOC, source.Country),
                City = source.Suburb,
                Court = GetCourtFromVenueName(source.VenueName)
            };
        }

        private static Match Translate(DataContracts.Match source)
        {
            if (source == null)
            {
                return null;
            }

            // The nullable source flags default to false, so the stored match always has definite
            // neutral-venue and conference values.
            return new Match
            {
                MatchId = GetEntityId(source.MatchId, source.ExternalId),
                Name = source.MatchName,
                Number = source.MatchNumber,
                ScheduledTime = source.MatchTime,
                ScheduledTimeUtc = source.MatchTimeUtc,
                AtNeutralVenue = source.AtNeutralVenue ?? false,
                InConference = source.InConference ?? false,
                PhaseName = source.PhaseName
            };
        }

        private static League Translate(DataContracts.League source)
        {
            if (source == null)
            {
                return null;
            }

            return new League
            {
                LeagueId = GetEntityId(source.LeagueId, source.ExternalId),
                Name = GetEntityName(source.LeagueName, source.LeagueNameInternational),
                Abbreviation = GetEntityName(source.LeagueAbbrev, source.LeagueAbbrevInternational),
                Country = GetCountry(source.CountryCode, source.CountryCodeIoc, source.Country)
            };
        }

        private static Competition Translate(DataContracts.Competition source)
        {
            if (source == null)
            {
                return null;
            }

            return new Competition
            {
                CompetitionId = GetEntityId(source.CompetitionId, source.ExternalId),
                Name = GetEntityName(source.CompetitionName, source.CompetitionNameInternational),
                Abbreviation = GetEntityName(source.CompetitionAbbrev, source.CompetitionAbbrevInternational),
                Gender = GetGender(source.Gender)
            };
        }

        private static Rules Translate(DataContracts.Setup source)
        {
            if (source == null)
            {
                return null;
            }

            // NumberOfSets is 0 when the periods record is missing. The tiebreak target comes from
            // the decider-set points.
            return new Rules
            {
                NumberOfSets = source.Periods?.Number ?? 0,
                PointsToWinSet = source.PointsToWinSet,
                PointsToWinTiebreak = source.PointsToWinDeciderSet
            };
        }

        /// <summary>
        /// Always returns a new wrapper, even when both values are null, so translated entities
        /// never have a null id object.
        /// </summary>
        private static EntityId GetEntityId(int? id, string externalId)
        {
            return new EntityId
            {
                Id = id,
                ExternalId = externalId
            };
        }

        /// <summary>
        /// Always returns a wrapper that holds both forms side by side. Neither form is chosen over
        /// the other here.
        /// </summary>
        private static EntityName GetEntityName(string name, string international)
        {
            return new EntityName
            {
                Local = name,
                International = international
            };
        }

        /// <summary>
        /// Keeps the two-letter code, the IOC code and the display name together, with no check
        /// that they agree.
        /// </summary>
        private static Country GetCountry(string code, string iocCode, string name)
        {
            return new Country
            {
                TwoLetterCode = code,
                IocCode = iocCode,
                Name = name
            };
        }

        /// <summary>
        /// Statistics are null only when the record is absent or has neither wins nor losses. A
        /// single missing count becomes 0, so Wins 5 with no Losses gives 5 and 0.
        /// </summary>
        private static TeamStatistics GetTeamStatistics(DataContracts.ITeamStatistics record)
        {
            if (record == null || !record.Wins.HasValue && !record.Losses.HasValue)
            {
                return null;
            }

            return new TeamStatistics
            {
                Wins = record.Wins ?? 0,
                Losses = record.Losses ?? 0
            };
        }

        /// <summary>
        /// Marks at most one player. Only the first captain entry in the staff list is used, and it
        /// is matched to a player by the numeric person id.
        /// </summary>
        private static void AssignTeamCaptain(Player[] localPlayers, DataContracts.TeamStaff[] seStaff)
        {
            // Skips the staff lookup when the team has no players. The array is never null here,
            // because Translate(Team) supplies an empty one.
            if (!localPlayers.Any())
            {
                return;
            }

            DataContracts.TeamStaff captain = seStaff?.FirstOrDefault(x => x.StaffType == DataContracts.TeamStaffType.Captain);

            if (captain == null)
            {
                return;
            }

            // Matching uses only the numeric Id. A captain known only by external id marks no
            // player.
            Player captainPlayer = localPlayers.FirstOrDefault(x => x.PersonId?.Id == captain.PersonId);

            if (captainPlayer != null)
            {
                captainPlayer.IsCaptain = true;
            }
        }

        /// <summary>
        /// Unlike the other enum mappings, an unlisted or missing gender yields null instead of
        /// throwing, so the competition still translates.
        /// </summary>
        private static LocalStorage.PreGameData.Gender? GetGender(DataContracts.Gender? gender)
        {
            if (gender.HasValue)
            {
                switch (gender)
                {
                    case DataContracts.Gender.Mixed:
                        return LocalStorage.PreGameData.Gender.Mixed;
                    case DataContracts.Gender.Male:
                        return LocalStorage.PreGameData.Gender.Male;
                    case DataContracts.Gender.Female:
                        return LocalStorage.PreGameData.Gender.Female;
                }
            }

            return null;
        }
    }
}
