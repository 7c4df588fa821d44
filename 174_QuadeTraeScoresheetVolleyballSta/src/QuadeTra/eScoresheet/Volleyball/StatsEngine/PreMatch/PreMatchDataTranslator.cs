/*
 * Builds the local pre-game GameSetup from a fixture data contract. Translate(Fixture) is the
 * public entry point and hands each part of the fixture to an overloaded Translate for its
 * contract type. GetEntityId, GetEntityName and GetCountry wrap paired id, local and
 * international, or country values into small objects. Missing sub-objects mostly come back as
 * null, while enum values with no mapping throw and abort the whole translation. The class keeps
 * no state; the only mutation is AssignTeamCaptain setting IsCaptain on players it has just built.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch
{
    public static class PreMatchDataTranslator
    {
        /// <summary>
        /// Returns null for a null fixture. A missing fixture.Setup leaves the discipline at its
        /// default and the rules null, but an indoor discipline throws NotSupportedException, so
        /// that input fails instead of yielding a partial setup.
        /// </summary>
        public static GameSetup Translate(DataContracts.Fixture fixture)
        {
            if (fixture == null)
            {
                return null;
            }

            // GetFixtureTeams returns (null, null) when any link in this chain is null, so both
            // TeamOne and TeamTwo end up null.
            var teams = GetFixtureTeams(fixture.MatchInformation?.Teams?.Teams);

            // Each Translate overload returns null for a null argument, so a fixture without
            // MatchInformation still yields a setup, just with null Competition, Venue, Match and
            // League.
            var setup = new GameSetup
            {
                Competition = Translate(fixture.MatchInformation?.Competition),
                Venue = Translate(fixture.MatchInformation?.Venue),
                Match = Translate(fixture.MatchInformation?.Match),
                League = Translate(fixture.MatchInformation?.League),
                Discipline = Translate(fixture.Setup?.Discipline ?? default),
                Officials = fixture.Officials?
                    .OrderBy(o => o.StaffOrder, StaffOrderComparer.Instance)
                    .Select(Translate)
                    .ToArray(),
                Rules = Translate(fixture.Setup),
            };
            setup.TeamOne = Translate(teams.Team1);
            setup.TeamTwo = Translate(teams.Team2);

            return setup;
        }

        /// <summary>
        /// Picks two teams by TeamNumber, falling back to array order. Numbers 2 and 3 give team2 =
        /// the number 2 team and team1 = the number 3 team. Numbers 5 and 7 give team1 = 5 and
        /// team2 = 7. A one-element array gives (that team, null).
        /// </summary>
        private static (DataContracts.Team Team1, DataContracts.Team Team2) GetFixtureTeams(DataContracts.Team[] teams)
        {
            if (teams == null)
            {
                return (null, null);
            }

            var team1 = teams.FirstOrDefault(x => x.TeamNumber == 1);
            var team2 = teams.FirstOrDefault(x => x.TeamNumber == 2);

            // When team2 is null, this picks the first non-null entry. Otherwise it picks the
            // first entry that is not team2, so the same instance is never used twice.
            team1 = team1 ?? teams.FirstOrDefault(t => t != team2);
            // Only runs when no team carries number 2. If team1 is also null, which happens only
            // when no non-null entry exists, team2 stays null.
            team2 = team2 == null && team1 != null ? teams.FirstOrDefault(t => t != team1) : team2;

            return (team1, team2);
        }

        /// <summary>
        /// Besides mapping fields, this sorts players, drops captain staff entries and flags the
        /// captain player. Teams without Details still get players and members.
        /// </summary>
        private static Team Translate(DataContracts.Team source)
        {
            if (source == null)
            {
                return null;
            }

            // Players with a null or empty shirt number go last, since false sorts before true.
            // The rest sort by numeric value, and non-numeric numbers sort after numeric ones via
            // int.MaxValue. Example: "12", "", "3", "A" becomes "3", "12", "A", "". OrderBy is
            // stable, so ties keep source order.
            var target = new Team
            {
                Players = source.Players?
                    .Select(Translate)
                    .OrderBy(p => string.IsNullOrEmpty(p.ShirtNumber))
                    .ThenBy(p => int.TryParse(p.ShirtNumber, out var parsedShirtNo) ? parsedShirtNo : int.MaxValue)
                    .ToArray() ?? new Player[0],
                Members = source.Staff?
                    .OrderBy(s => s.StaffOrder, StaffOrderComparer.Instance)
                    .Where(s => s.StaffType.GetValueOrDefault() != DataContracts.TeamStaffType.Captain)
                    .Select(Translate)
                    .ToArray() ?? new TeamMember[0],
            };

            // Volleyball captains are mentioned as players not as team members, verify if source staff data 
            // described captain.
            AssignTeamCaptain(target.Players, source.Staff);

            // Without Details the team keeps only Players and Members. TeamId, names, country,
            // flags and statistics stay unset.
            var details = source.Details;
            if (details == null)
            {
                return target;
            }

            target.TeamId = GetEntityId(details.Id, details.ExternalId);
            target.Name = GetEntityName(details.Name, details.InternationalName);
            target.ShortName = GetEntityName(details.Nickname, details.InternationalNickname);
            target.ShortCode = GetEntityName(details.Code, details.InternationalCode);
            target.Country = GetCountry(details.CountryCode, details.CountryCodeIoc, details.Country);
            target.IsHomeCompetitor = details.IsHomeCompetitor;
            target.IsExhibition = details.IsExhibition;
            // Each statistics object is null when the source record is null or reports neither
            // wins nor losses.
            target.CompetitionStatistics = GetTeamStatistics(source.CompetitionStatistics);
            target.ConferenceStatistics = GetTeamStatistics(source.ConferenceStatistics);

            return target;
        }

        /// <summary>
        /// PersonId built here is what AssignTeamCaptain compares against the captain staff entry's
        /// PersonId.
        /// </summary>
        private static Player Translate(DataContracts.Player source)
        {
            if (source == null)
            {
                return null;
            }

            // PlayingPosition is mapped through a throwing switch, so one player with an unmapped
            // position fails the whole fixture translation.
            return new Player
            {
                PersonId = GetEntityId(source.PersonId, source.ExternalId),
                Pno = source.Pno,
                Name = GetEntityName(source.FirstName, source.InternationalFirstName),
                Surname = GetEntityName(source.FamilyName, source.InternationalFamilyName),
                Nationality = GetCountry(source.NationalityCode, source.NationalityCodeIoc, source.Nationality),
                ShirtNumber = source.ShirtNumber,
                TvName = source.TvName,
                IsStarter = source.IsStarter,
                PlayingPosition = Translate(source.PlayingPosition),
                DateOfBirth = source.DateOfBirth,
                NationalityCode = source.NationalityCode,
                NationalityCodeIoc = source.NationalityCodeIoc,
            };
        }

        private static Official Translate(DataContracts.Official source)
        {
            if (source == null)
            {
                return null;
            }

            // OfficialType is set here, and the person fields shared with team members are filled
            // by TranslateStaff.
            var target = new Official
            {
                OfficialType = Translate(source.StaffType),
            };

            return TranslateStaff(source, target);
        }

        private static TeamMember Translate(DataContracts.TeamStaff source)
        {
            if (source == null)
            {
                return null;
            }

            // MemberType is nullable, so staff with no StaffType keep a null type rather than
            // throwing.
            var target = new TeamMember
            {
                MemberType = Translate(source.StaffType),
            };

            return TranslateStaff(source, target);
        }

        /// <summary>
        /// Copies the fields common to officials and team staff onto the given target and returns
        /// that same instance, so callers can return the result directly.
        /// </summary>
        private static TTarget TranslateStaff<TTarget>(DataContracts.Staff source, TTarget target) where TTarget : Person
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

        /// <summary>
        /// Public and throws for anything but Snow and Beach. Indoor raises NotSupportedException,
        /// while values outside the enum raise ArgumentOutOfRangeException.
        /// </summary>
        public static Discipline Translate(DataContracts.Discipline discipline)
        {
            switch (discipline)
            {
                case DataContracts.Discipline.Snow:
                    return Discipline.Snow;
                case DataContracts.Discipline.Beach:
                    return Discipline.Beach;
                case DataContracts.Discipline.Indoor:
                    throw new NotSupportedException("Indoor discipline is not yet supported.");
                default:
                    throw new ArgumentOutOfRangeException(nameof(discipline), discipline, null);
            }
        }

        /// <summary>
        /// Maps one to one, and any other value throws, which aborts translation of the whole
        /// officials list.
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
                case DataContracts.OfficialType.Assistant:
                    return OfficialType.Assistant;
                case DataContracts.OfficialType.Challenge:
                    return OfficialType.Challenge;
                case DataContracts.OfficialType.FirstLineJudge:
                    return OfficialType.FirstLineJudge;
                case DataContracts.OfficialType.SecondLineJudge:
                    return OfficialType.SecondLineJudge;
                case DataContracts.OfficialType.ThirdLineJudge:
                    return OfficialType.ThirdLineJudge;
                case DataContracts.OfficialType.FourthLineJudge:
                    return OfficialType.FourthLineJudge;
                default:
                    throw new ArgumentOutOfRangeException(nameof(staffType), staffType, null);
            }
        }

        /// <summary>
        /// Null passes through as null. Non-null values use the throwing switch below.
        /// </summary>
        private static TeamMemberType? Translate(DataContracts.TeamStaffType? source)
        {
            return source != null ? Translate(source.Value) : (TeamMemberType?)null;
        }

        /// <summary>
        /// HeadCoach and Coach both become Coach, so the distinction between them is lost after
        /// translation.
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
                    throw new ArgumentOutOfRangeException(nameof(source), source, $"Not supported team staff type: {source}.");
            }
        }

        private static PlayingPosition Translate(DataContracts.PlayingPosition source)
        {
            switch (source)
            {
                case DataContracts.PlayingPosition.OutsideHitter:
                    return PlayingPosition.OutsideHitter;
                case DataContracts.PlayingPosition.Libero:
                    return PlayingPosition.Libero;
                case DataContracts.PlayingPosition.MiddleBlocker:
                    return PlayingPosition.MiddleBlocker;
                case DataContracts.PlayingPosition.Opposite:
                    return PlayingPosition.Opposite;
                case DataContracts.PlayingPosition.Setter:
                    return PlayingPosition.Setter;
                case DataContracts.PlayingPosition.Universal:
                    return PlayingPosition.Universal;
                default:
                    throw new ArgumentOutOfRangeException(nameof(source), source, null);
            }
        }

        /// <summary>
        /// City is taken from the source Suburb field.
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
            };
        }

        /// <summary>
        /// Missing AtNeutralVenue or InConference flags become false. The scheduled times are
        /// copied as given.
        /// </summary>
        private static Match Translate(DataContracts.Match source)
        {
            if (source == null)
            {
                return null;
            }

            return new Match
            {
                MatchId = GetEntityId(source.MatchId, source.ExternalId),
                Name = source.MatchName,
                Number = source.MatchNumber,
                ScheduledTime = source.MatchTime,
                ScheduledTimeUtc = source.MatchTimeUtc,
                AtNeutralVenue = source.AtNeutralVenue.GetValueOrDefault(),
                InConference = source.InConference.GetValueOrDefault(),
                PhaseName = source.PhaseName,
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
                Country = GetCountry(source.CountryCode, source.CountryCodeIoc, source.Country),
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
                Gender = GetGender(source.Gender),
            };
        }

        /// <summary>
        /// NumberOfSets is 0 when Periods is missing. The points-to-win values are copied without
        /// checks.
        /// </summary>
        private static Rules Translate(DataContracts.Setup source)
        {
            if (source == null)
            {
                return null;
            }

            return new Rules
            {
                NumberOfSets = source.Periods?.Number ?? 0,
                PointsToWinSet = source.PointsToWinSet,
                PointsToWinTiebreak = source.PointsToWinDeciderSet,
            };
        }

        /// <summary>
        /// Always returns a new wrapper, even when both parts are null, so consumers get a non-null
        /// EntityId with null members rather than a null reference.
        /// </summary>
        private static EntityId GetEntityId(int? id, string externalId)
        {
            return new EntityId
            {
                Id = id,
                ExternalId = externalId,
            };
        }

        /// <summary>
        /// Like GetEntityId, always non-null. Either or both names may be null.
        /// </summary>
        private static EntityName GetEntityName(string name, string international)
        {
            return new EntityName
            {
                Local = name,
                International = international,
            };
        }

        /// <summary>
        /// Keeps all three country values side by side. No code is derived from another.
        /// </summary>
        private static Country GetCountry(string code, string iocCode, string name)
        {
            return new Country
            {
                TwoLetterCode = code,
                IocCode = iocCode,
                Name = name,
            };
        }

        private static TeamStatistics GetTeamStatistics(DataContracts.ITeamStatistics record)
        {
            // Returns null for a null record or when both counts are missing. If only one count is
            // present, the missing one becomes 0: Wins = 3 and Losses = null yields 3 wins and 0
            // losses.
            if (record?.Wins == null && record?.Losses == null)
            {
                return null;
            }

            return new TeamStatistics
            {
                Wins = record.Wins.GetValueOrDefault(),
                Losses = record.Losses.GetValueOrDefault(),
            };
        }

        private static void AssignTeamCaptain(Player[] localPlayers, DataContracts.TeamStaff[] seStaff)
        {
            // localPlayers is the Players array built in Translate(Team), which falls back to an
            // empty array rather than null.
            if (!localPlayers.Any())
            {
                // Don't bother to continue if there's no players
                return;
            }

            // Only the first staff entry typed Captain counts. Captains were already left out of
            // Members, so if no player matches below, the captain appears nowhere in the result.
            var captain = seStaff?.FirstOrDefault(x => x.StaffType == DataContracts.TeamStaffType.Captain);
            if (captain == null)
            {
                return;
            }

            // Matches on the numeric person id only; the external id plays no part. Only the first
            // matching player is flagged.
            var captainAsPlayer = localPlayers.FirstOrDefault(x => x.PersonId?.Id == captain.PersonId);
            if (captainAsPlayer != null)
            {
                captainAsPlayer.IsCaptain = true;
            }
        }

        /// <summary>
        /// Unknown or unset genders map to null instead of throwing, unlike the other enum
        /// translations here.
        /// </summary>
        private static Gender? GetGender(DataContracts.Gender? gender)
        {
            // A null gender also falls into the default branch.
            switch (gender)
            {
                case DataContracts.Gender.Male:
                    return Gender.Male;
                case DataContracts.Gender.Female:
                    return Gender.Female;
                default:
                    return null;
            }
        }
    }
}
