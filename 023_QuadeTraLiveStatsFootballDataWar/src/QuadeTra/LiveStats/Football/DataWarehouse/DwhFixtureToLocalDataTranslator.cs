/*
 * Converts a data-warehouse pre-match fixture into the local GameSetup model. The public Translate
 * extension is the entry point and hands each section of the fixture to an overloaded Translate or
 * Get helper; nearly all of them return null for null input, so a partial fixture gives a partial
 * GameSetup rather than an error. Teams are picked by team number with a fallback. Players are
 * sorted goalkeepers first, then by numeric shirt number. Captain and player staff entries are
 * left out of the team's members and only used to flag the captain. Enum mappings throw on values
 * they do not list, which stops the whole translation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts;
using QuadeTra.LiveStats.Football.LocalStorage.PreGameData;
using QuadeTra.LiveStats.Utils.Extensions;
using Team = QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts.Team;
using PlayingPosition = QuadeTra.LiveStats.Football.LocalStorage.PreGameData.PlayingPosition;
using OfficialType = QuadeTra.LiveStats.Football.LocalStorage.PreGameData.OfficialType;
using Venue = QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Venue;
using League = QuadeTra.LiveStats.Football.LocalStorage.PreGameData.League;
using Competition = QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Competition;

namespace QuadeTra.LiveStats.Football.DataWarehouse
{
    public static class DwhFixtureToLocalDataTranslator
    {
        /// <summary>
        /// Returns null for a null fixture; a missing MatchInformation gives null Competition,
        /// Venue, Match, League and teams through the null-conditional chain. Officials stays null,
        /// not empty, when the source list is null, and is otherwise ordered by StaffOrder using
        /// StaffOrderComparer before translation.
        /// </summary>
        public static GameSetup Translate(this Fixture fixture)
        {
            if (fixture == null)
            {
                return null;
            }

            // The team chosen for slot one becomes TeamOne and the other TeamTwo; the home flag
            // itself is copied later from each team's Details.
            var (homeTeam, awayTeam) = GetSourceTeams(fixture.MatchInformation?.Teams?.Teams);

            return new GameSetup
            {
                Competition = Translate(fixture.MatchInformation?.Competition),
                Venue = Translate(fixture.MatchInformation?.Venue),
                Match = Translate(fixture.MatchInformation?.Match),
                League = Translate(fixture.MatchInformation?.League),
                Officials = fixture.Officials?.OrderBy(o => o.StaffOrder, StaffOrderComparer.Comparer).Select(Translate).ToArray(),
                Rules = Translate(fixture.Setup),
                TeamOne = Translate(homeTeam),
                TeamTwo = Translate(awayTeam),
            };
        }

        /// <summary>
        /// Prefers TeamNumber 1 and 2, taking the first match of each, and falls back to array
        /// order for a slot that has no number. Example: A (number 3) and B (number 2) gives
        /// teamTwo = B, then teamOne = A as the first item that is not B. A lone A (number 5) gives
        /// (A, null); an empty array gives (null, null).
        /// </summary>
        private static (Team teamOne, Team teamTwo) GetSourceTeams(Team[] teams)
        {
            if (teams == null)
            {
                return (null, null);
            }

            var teamOne = teams.FirstOrDefault(t => t.TeamNumber == 1);
            var teamTwo = teams.FirstOrDefault(t => t.TeamNumber == 2);

            if (teamOne == null)
            {
                // When teamTwo is also null, this predicate matches the first non-null element.
                teamOne = teams.FirstOrDefault(t => t != teamTwo);
            }

            // If teamOne is still null, every element equals teamTwo or the array is empty, so
            // there is nothing left to search for.
            if (teamTwo == null && teamOne != null)
            {
                teamTwo = teams.FirstOrDefault(t => t != teamOne);
            }

            return (teamOne, teamTwo);
        }

        /// <summary>
        /// Builds the local team: players are sorted and get a captain flag, and staff become
        /// members. Details, competition and conference records are then copied when present. Null
        /// Players or Staff give empty arrays, not null.
        /// </summary>
        private static QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Team Translate(Team source)
        {
            if (source == null)
            {
                return null;
            }

            // The sort puts goalkeepers first, since true sorts after false and the sort is
            // descending. Players with a shirt number come before those without, and numbers are
            // compared as integers. Example: keeper "1", outfield "10", "2" and "" order as "1",
            // "2", "10", "". A string sort would put "10" before "2".
            var result = new QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Team
            {
                Players = source.Players?.Select(Translate).OrderByDescending(p => p.PlayingPosition == PlayingPosition.GoalKeeper).ThenBy(p => string.IsNullOrEmpty(p.ShirtNumber)).ThenBy(p =>
                {
                    // TryParse leaves 0 when the text is not a number, so a shirt like "7a" sorts
                    // as 0 among the numbered players.
                    int.TryParse(p.ShirtNumber, out var result);
                    return result;
                }).ToArray() ?? Array.Empty<QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Player>(),
                Members = source.Staff?.OrderBy(s => s.StaffOrder, StaffOrderComparer.Comparer).Where(s => s.StaffType.GetValueOrDefault().NotIn(_captainTypes)).Select(Translate).ToArray() ?? Array.Empty<QuadeTra.LiveStats.Football.LocalStorage.PreGameData.TeamMember>(),
            };

            // IsHomeCompetitor is read from any Details object, while the remaining detail fields
            // below need Details to be a TeamDetails.
            if (source.Details != null)
            {
                result.IsHomeCompetitor = source.Details.IsHomeCompetitor;
            }
            // Reads the raw Staff array, because the captain entries were filtered out of Members
            // above.
            var captainId = GetCaptainId(source.Staff);

            if (captainId != null)
            {
                // PersonId is never null here because GetEntityId always creates it. Players whose
                // Id is null never match a captain id. Only the first matching player is flagged,
                // and if none matches, no one is.
                var captain = result.Players.FirstOrDefault(p => p.PersonId.Id.Equals(captainId));

                if (captain != null)
                {
                    captain.IsCaptain = true;
                }
            }

            if (source.Details is TeamDetails details)
            {
                result.TeamId = GetEntityId(details.TeamId, details.ExternalId);
                result.Name = GetEntityName(details.TeamName, details.TeamNameInternational);
                result.ShortName = GetEntityName(details.TeamNickname, details.TeamNicknameInternational);
                result.ShortCode = GetEntityName(details.TeamCode, details.TeamCodeInternational);
                result.Country = GetCountry(details.CountryCode, details.CountryCodeIoc, details.Country);
                result.IsExhibition = details.IsExhibition;
            }

            // A statistics object is created only when at least one of wins, losses or draws is
            // present. Otherwise the property keeps its default, and missing counts inside a
            // created object become 0.
            if (source.CompetitionStatistics?.Wins != null || source.CompetitionStatistics?.Losses != null || source.CompetitionStatistics?.Draws != null)
            {
                result.CompetitionStatistics = GetTeamStatistics(source.CompetitionStatistics);
            }

            if (source.ConferenceStatistics?.Wins != null || source.ConferenceStatistics?.Losses != null || source.ConferenceStatistics?.Draws != null)
            {
                result.ConferenceStatistics = GetTeamStatistics(source.ConferenceStatistics);
            }

            return result;
        }

        /// <summary>
        /// Looks for a TeamCaptain entry first and only then a Player entry, returning the PersonId
        /// of the first entry found, which may itself be null. Example: staff [Player id 5,
        /// TeamCaptain id 9] returns 9. A null array returns null.
        /// </summary>
        private static int? GetCaptainId(TeamStaff[] staff)
        {
            if (staff == null)
            {
                return null;
            }

            foreach (TeamStaffType captainType in new[] { TeamStaffType.TeamCaptain, TeamStaffType.Player })
            {
                var teamCaptain = staff.FirstOrDefault(s => s.StaffType == captainType);

                if (teamCaptain != null)
                {
                    return teamCaptain.PersonId;
                }
            }

            return null;
        }

        /// <summary>
        /// A null IsStarter becomes false, and null competition statistics stay null rather than
        /// becoming zeros.
        /// </summary>
        private static QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Player Translate(PreMatch.DataContracts.Player source)
        {
            if (source == null)
            {
                return null;
            }

            return new QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Player
            {
                PersonId = GetEntityId(source.PersonId, source.ExternalId),
                Name = GetEntityName(source.FirstName, source.InternationalFirstName),
                NickName = source.NickName,
                Surname = GetEntityName(source.FamilyName, source.InternationalFamilyName),
                Nationality = GetCountry(source.NationalityCode, source.NationalityCodeIoc, source.Nationality),
                ShirtNumber = source.ShirtNumber,
                TvName = source.TvName,
                IsStarter = source.IsStarter ?? false,
                PlayingPosition = Translate(source.PlayingPosition),
                DateOfBirth = source.DateOfBirth,
                NationalityCodeIoc = source.NationalityCodeIoc,
                CompetitionStatistics = GetStatistics(source.CompetitionStatistics)
            };
        }

        /// <summary>
        /// Several source positions collapse onto one local value: Sweeper and CenterBack both
        /// become CenterBack, and CenterForward and Striker both become Striker. Substitute,
        /// Unknown and null give no position, so those players sort with outfield players. Any
        /// value not listed throws and stops the translation of the fixture.
        /// </summary>
        private static PlayingPosition? Translate(PreMatch.DataContracts.PlayingPosition? source)
        {
            switch (source)
            {
                case PreMatch.DataContracts.PlayingPosition.Goalkeeper:
                    return PlayingPosition.GoalKeeper;
                case PreMatch.DataContracts.PlayingPosition.CenterBack:
                    return PlayingPosition.CenterBack;
                case PreMatch.DataContracts.PlayingPosition.LeftBack:
                    return PlayingPosition.LeftBack;
                case PreMatch.DataContracts.PlayingPosition.RightBack:
                    return PlayingPosition.RightBack;
                case PreMatch.DataContracts.PlayingPosition.LeftHalf:
                    return PlayingPosition.LeftWingBack;
                case PreMatch.DataContracts.PlayingPosition.RightHalf:
                    return PlayingPosition.RightWingBack;
                case PreMatch.DataContracts.PlayingPosition.Sweeper:
                    return PlayingPosition.CenterBack;
                case PreMatch.DataContracts.PlayingPosition.WingBack:
                    return PlayingPosition.Defender;
                case PreMatch.DataContracts.PlayingPosition.DefensiveMidfielder:
                    return PlayingPosition.CenterDefensiveMidfield;
                case PreMatch.DataContracts.PlayingPosition.CentralMidfielder:
                    return PlayingPosition.CenterMidfield;
                case PreMatch.DataContracts.PlayingPosition.LeftMidfielder:
                    return PlayingPosition.LeftMidfield;
                case PreMatch.DataContracts.PlayingPosition.RightMidfielder:
                    return PlayingPosition.RightMidfield;
                case PreMatch.DataContracts.PlayingPosition.AttackingMidfielder:
                    return PlayingPosition.CenterAttackingMidfield;
                case PreMatch.DataContracts.PlayingPosition.LeftWingForward:
                    return PlayingPosition.LeftWinger;
                case PreMatch.DataContracts.PlayingPosition.RightWingForward:
                    return PlayingPosition.RightWinger;
                case PreMatch.DataContracts.PlayingPosition.SecondStriker:
                    return PlayingPosition.Forward;
                case PreMatch.DataContracts.PlayingPosition.CenterForward:
                    return PlayingPosition.Striker;
                case PreMatch.DataContracts.PlayingPosition.Striker:
                    return PlayingPosition.Striker;
                case PreMatch.DataContracts.PlayingPosition.Substitute:
                    return null;
                case PreMatch.DataContracts.PlayingPosition.Unknown:
                    return null;
                case null:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException(nameof(source), source, null);
            }
        }

        /// <summary>
        /// Sets the official type, then copies the shared person fields through TranslateStaff.
        /// </summary>
        private static QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Official Translate(PreMatch.DataContracts.Official source)
        {
            if (source == null)
            {
                return null;
            }

            return new QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Official
            {
                OfficialType = Translate(source.StaffType),
            }.TranslateStaff(source);
        }

        /// <summary>
        /// Sets the member type, then copies the shared person fields through TranslateStaff.
        /// Callers must already have removed captain and player types, or the mapping throws.
        /// </summary>
        private static QuadeTra.LiveStats.Football.LocalStorage.PreGameData.TeamMember Translate(TeamStaff source)
        {
            if (source == null)
            {
                return null;
            }

            return new QuadeTra.LiveStats.Football.LocalStorage.PreGameData.TeamMember
            {
                MemberType = Translate(source.StaffType),
            }.TranslateStaff(source);
        }

        /// <summary>
        /// Copies the person fields that officials and team members share onto the given target and
        /// returns that same instance, so it can follow an object initializer. Being generic keeps
        /// the caller's concrete return type. The source must not be null; both callers check this
        /// first.
        /// </summary>
        private static TTarget TranslateStaff<TTarget>(this TTarget target, Staff source) where TTarget: QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Person
        {
            target.PersonId = GetEntityId(source.PersonId, source.ExternalId);
            target.Name = GetEntityName(source.FirstName, source.InternationalFirstName);
            target.Surname = GetEntityName(source.FamilyName, source.InternationalFamilyName);
            target.Nationality = GetCountry(source.NationalityCode, source.NationalityCodeIoc, source.Nationality);
            target.ShirtNumber = source.ShirtNumber;
            target.TvName = source.TvName;
            target.NickName = source.NickName;
            return target;
        }

        /// <summary>
        /// Passes null through and maps any other value with the non-nullable overload.
        /// </summary>
        private static OfficialType? Translate(PreMatch.DataContracts.OfficialType? source)
        {
            return source == null ? (OfficialType?)null : Translate(source.Value);
        }

        /// <summary>
        /// Maps only five official types one to one; any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static OfficialType Translate(PreMatch.DataContracts.OfficialType staffType)
        {
            switch (staffType)
            {
                case PreMatch.DataContracts.OfficialType.Referee:
                    return OfficialType.Referee;
                case PreMatch.DataContracts.OfficialType.BenchOfficial:
                    return OfficialType.BenchOfficial;
                case PreMatch.DataContracts.OfficialType.ScoringOfficial:
                    return OfficialType.ScoringOfficial;
                case PreMatch.DataContracts.OfficialType.VideoReplayOfficial:
                    return OfficialType.VideoReplayOfficial;
                case PreMatch.DataContracts.OfficialType.FourthOfficial:
                    return OfficialType.FourthOfficial;
                default:
                    throw new ArgumentOutOfRangeException(nameof(staffType), staffType, null);
            }
        }

        /// <summary>
        /// Passes null through, so a staff entry without a type becomes a member with a null
        /// MemberType.
        /// </summary>
        private static TeamMemberType? Translate(TeamStaffType? source)
        {
            return source == null ? (TeamMemberType?)null : Translate(source.Value);
        }

        /// <summary>
        /// Manager and Coach both become Staff and Reserve becomes ReserveTeam. TeamCaptain and
        /// Player are refused here because they are only used to find the captain. Every other type
        /// throws.
        /// </summary>
        private static TeamMemberType Translate(TeamStaffType source)
        {
            switch (source)
            {
                case TeamStaffType.Manager:
                case TeamStaffType.Coach:
                    return TeamMemberType.Staff;
                case TeamStaffType.Reserve:
                    return TeamMemberType.ReserveTeam;
                case TeamStaffType.TeamCaptain:
                case TeamStaffType.Player:
                    throw new InvalidOperationException("Captain items are not supported.");
                default:
                    throw new ArgumentOutOfRangeException(nameof(source), source, $"Not supported team staff type: {source}.");
            }
        }

        /// <summary>
        /// A null Periods leaves all the half and overtime fields null. Period lengths go through
        /// the Minutes extension, and sin-bin and warm-up times through the Seconds extension.
        /// </summary>
        private static Rules Translate(Setup source)
        {
            return source == null
                ? null
                : new Rules
                {
                    EfficiencyFormula = source.CustomEfficiencyFormula,
                    NumberOfHalves = source.Periods?.Number,
                    HalfLength = source.Periods?.Length?.Minutes(),
                    IsOvertimeAllowed = source.Periods?.ExtraTime,
                    OvertimeLength = source.Periods?.ExtraTimeLength?.Minutes(),
                    HalfTimeBreakLength = source.Periods?.HalfTimeLength?.Minutes(),
                    IsPenaltyShootOutAllowed = source.UsePenaltyShootOuts,
                    SinBinTime = source.SinBinTime?.Seconds(),
                    WarmUpTime = source.WarmUpTime?.Seconds(),
                    NumberOfPlayersOnField = source.NumberOfPlayers,
                    IsGoldenGoalEnabled = source.GoldenGoalsAllowed
                };
        }

        /// <summary>
        /// Suburb is stored as the venue's City and SurfaceName as its Court.
        /// </summary>
        private static Venue Translate(PreMatch.DataContracts.Venue source)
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
                Court = source.SurfaceName,
            };
        }

        private static QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Match Translate(PreMatch.DataContracts.Match source)
        {
            if (source == null)
            {
                return null;
            }

            // Only the match id turns an empty ExternalId into null; the other entities keep
            // whatever external id they receive.
            var matchId = GetEntityId(source.MatchId, string.IsNullOrEmpty(source.ExternalId) ? null : source.ExternalId);

            return new QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Match
            {
                MatchId = matchId,
                Name = source.MatchName,
                Number = source.MatchNumber,
                ScheduledTimeUtc = source.MatchTimeUtc,
                AtNeutralVenue = source.AtNeutralVenue,
                InConference = source.InConference,
                GsId = source.GsId,
            };
        }

        private static League Translate(PreMatch.DataContracts.League source)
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

        private static Competition Translate(PreMatch.DataContracts.Competition source)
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
            };
        }

        /// <summary>
        /// Always returns a new object, even when both parts are null, so translated entities never
        /// carry a null id. The captain lookup relies on this.
        /// </summary>
        private static QuadeTra.LiveStats.Football.LocalStorage.PreGameData.EntityId GetEntityId(int? id, string externalId)
        {
            return new QuadeTra.LiveStats.Football.LocalStorage.PreGameData.EntityId
            {
                Id = id,
                ExternalId = externalId,
            };
        }

        /// <summary>
        /// Keeps both the local and the international form of a name side by side instead of
        /// choosing one.
        /// </summary>
        private static QuadeTra.LiveStats.Football.LocalStorage.PreGameData.EntityName GetEntityName(string name, string international)
        {
            return new QuadeTra.LiveStats.Football.LocalStorage.PreGameData.EntityName
            {
                Local = name,
                International = international,
            };
        }

        /// <summary>
        /// Wraps the two-letter code, IOC code and name in a new object, even when all three are
        /// null.
        /// </summary>
        private static QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Country GetCountry(string code, string iocCode, string name)
        {
            return new QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Country
            {
                TwoLetterCode = code,
                IocCode = iocCode,
                Name = name,
            };
        }

        /// <summary>
        /// The caller must pass a non-null record; the Translate caller only does this after seeing
        /// at least one non-null count. Missing counts become 0.
        /// </summary>
        private static QuadeTra.LiveStats.Football.LocalStorage.PreGameData.TeamStatistics GetTeamStatistics(ITeamStatistics teamRecord)
        {
            return new QuadeTra.LiveStats.Football.LocalStorage.PreGameData.TeamStatistics
            {
                Wins = teamRecord.Wins ?? 0,
                Losses = teamRecord.Losses ?? 0,
                Draws = teamRecord.Draws ?? 0,
            };
        }

        /// <summary>
        /// Returns null for null input, so a player without statistics keeps null instead of a zero
        /// record. Missing counts become 0.
        /// </summary>
        private static QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Statistics GetStatistics(CompetitionStatistics statistics)
        {
            if (statistics == null)
            {
                return null;
            }

            return new QuadeTra.LiveStats.Football.LocalStorage.PreGameData.Statistics
            {
                Goals = statistics.Goals ?? 0,
                Draws = statistics.Draws ?? 0,
                Losses = statistics.Losses ?? 0,
                Wins = statistics.Wins ?? 0,
                DrawsAsGk = statistics.DrawsAsGk ?? 0,
                LossesAsGk = statistics.LossesAsGk ?? 0,
                WinsAsGk = statistics.WinsAsGk ?? 0,
            };
        }

        /// <summary>
        /// Staff types excluded from team members; these are the same two types that GetCaptainId
        /// searches and that the member type mapping refuses.
        /// </summary>
        private static readonly TeamStaffType[] _captainTypes = { TeamStaffType.TeamCaptain, TeamStaffType.Player };
    }
}
