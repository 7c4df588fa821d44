/*
 * Turns a data-warehouse fixture into two local forms: ToLocalGame builds the stored LocalGame
 * summary, and ToViewModel fills a fresh GameSetupViewModel with general info, both teams,
 * officials and rules. ToViewModel hands each team to SetTeam, which picks the Team1 or Team2
 * slots, and maps warehouse staff types through ToOfficialType and ToTeamMemberType, dropping any
 * staff whose type maps to null. A missing MatchInformation, team list, officials list, Setup,
 * Periods or Timeouts is skipped instead of throwing, leaving the view model's own values for that
 * part.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.OfficialsInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using Gender = QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.TeamInfo.Gender;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions
{
    /// <summary>
    /// A warehouse fixture as a local game and as the setup screen's view model. Team 1 is the
    /// first team of the fixture, team 2 the second; period lengths arrive in minutes, the shot
    /// clock in seconds.
    /// </summary>
    internal static class DwhFixtureExtensions
    {
        /// <summary>
        /// The fixture id comes from the caller, not from the fixture. Missing teams, names or
        /// codes become null, LastUpdatedOn is stamped with the current UTC time and IsRemoteGame
        /// is set to true for every game built here.
        /// </summary>
        public static LocalGame ToLocalGame(this Fixture fixture, string fixtureId)
        {
            // Null when any link of the chain is missing; ElementAtOrDefault below then gives null
            // for an absent team, so a fixture with only one team leaves the Team2 name and code
            // null.
            var teams = fixture.MatchInformation?.Teams?.TeamsCollection;
            return new LocalGame
            {
                FixtureId = fixtureId,
                GameId = fixture.MatchInformation?.Match?.MatchNumber?.ToString(),
                CompetitionName = fixture.MatchInformation?.Competition?.CompetitionName,
                ScheduledDate = fixture.MatchInformation?.Match?.MatchTimeUtc ?? default,
                Team1Name = teams?.ElementAtOrDefault(0)?.Details?.TeamName,
                Team1Code = teams?.ElementAtOrDefault(0)?.Details?.TeamCode,
                Team2Name = teams?.ElementAtOrDefault(1)?.Details?.TeamName,
                Team2Code = teams?.ElementAtOrDefault(1)?.Details?.TeamCode,
                LastUpdatedOn = DateTime.UtcNow,
                IsRemoteGame = true,
                SetupData = GameSetupDataSerializer.Serialize(fixture)
            };
        }

        /// <summary>
        /// Starts from a new view model and overwrites only the parts the fixture supplies;
        /// officials are always replaced, by an empty list when the fixture has none.
        /// </summary>
        public static GameSetupViewModel ToViewModel(this Fixture fixture)
        {
            var viewModel = new GameSetupViewModel();
            var information = fixture.MatchInformation;
            if (information != null)
            {
                var info = viewModel.GeneralInfo;
                info.Number = information.Match?.MatchNumber;
                // The MatchId value is turned into text; with no Match the null-conditional chain
                // yields null instead of a string.
                info.MatchId = information.Match?.MatchId.ToString();
                info.ExternalId = information.Match?.ExternalId;
                info.ScheduledOn = information.Match?.MatchTimeUtc;
                info.CompetitionName = information.Competition?.CompetitionName;
                info.CompetitionNameInternational = information.Competition?.CompetitionNameInternational;
                info.LeagueAbbrev = information.Competition?.CompetitionAbbrev;
                info.Venue = information.Venue?.VenueName;
                info.VenueNameInternational = information.Venue?.VenueNameInternational;
                info.Country = information.Venue?.Country;
                // The warehouse Suburb field fills the City value.
                info.City = information.Venue?.Suburb;

                // A missing team list becomes an empty array, so SetTeam receives null for each
                // missing side and returns without touching it.
                var teams = information.Teams?.TeamsCollection ?? new Team[0];
                SetTeam(viewModel, TeamIdDto.Team1, teams.ElementAtOrDefault(0));
                SetTeam(viewModel, TeamIdDto.Team2, teams.ElementAtOrDefault(1));
            }

            // Each staff entry is paired with its mapped official type and kept only when the type
            // is one of the six official kinds; coaches and unmapped types drop out here. Every
            // imported official is marked active.
            viewModel.Officials = (fixture.Officials ?? new Staff[0])
                .Select(s => new { Staff = s, Type = ToOfficialType(s.StaffType) })
                .Where(o => o.Type != null)
                .Select(o => new OfficialViewModel
                {
                    OfficialType = o.Type, ShirtNumber = o.Staff.ShirtNumber, PersonId = o.Staff.PersonId, ExternalId = o.Staff.ExternalId,
                    Name = o.Staff.FirstName, Surname = o.Staff.FamilyName, InternationalName = o.Staff.InternationalFirstName,
                    InternationalSurname = o.Staff.InternationalFamilyName, TvName = o.Staff.TvName, Nickname = o.Staff.NickName,
                    NamePronunciation = o.Staff.NamePronunciation, Country = o.Staff.Nationality, IsActive = true
                }).ToArray();
            viewModel.EnsureOfficials();

            var setup = fixture.Setup;
            if (setup != null)
            {
                var rules = viewModel.Rules;
                if (setup.Periods != null)
                {
                    rules.NumberOfPeriods = setup.Periods.NumberOfPeriods;
                    // Minutes become whole milliseconds through TimeSpan: a 10-minute period gives
                    // 600000. The int result holds at most 2147483647 ms, about 35791 minutes.
                    rules.PeriodLengthInMilliseconds = (int)TimeSpan.FromMinutes(setup.Periods.PeriodLength).TotalMilliseconds;
                    rules.OverTimePeriodLengthInMilliseconds = (int)TimeSpan.FromMinutes(setup.Periods.ExtraTimeLength).TotalMilliseconds;
                    rules.BreakPeriodLengthInMilliseconds = (int)TimeSpan.FromMinutes(setup.Periods.BreakPeriod).TotalMilliseconds;
                    rules.BreakHalfLengthInMilliseconds = (int)TimeSpan.FromMinutes(setup.Periods.BreakHalfTime).TotalMilliseconds;
                }

                // Set whenever Setup exists, even when Periods is missing; a 24-second shot clock
                // gives 24000 ms.
                rules.ShotClockLengthInMilliseconds = (int)TimeSpan.FromSeconds(setup.ShotClock).TotalMilliseconds;
                rules.FoulsPerPlayerPerGame = setup.FoulsPersonal;
                rules.FoulsTechnical = setup.FoulsTechnical;
                rules.FoulsPerTeamBeforeBonus = setup.FoulsBeforeBonus;
                rules.EfficiencyFormula = setup.CustomEfficiencyFormula;
                if (setup.Timeouts != null)
                {
                    // Any style other than Period, including one added to the warehouse enum
                    // later, maps to Half.
                    rules.TimeoutCountingStyle = setup.Timeouts.TimeoutsStyle == TimeoutsStyle.Period ? TimeoutCountingStyleDto.Period : TimeoutCountingStyleDto.Half;
                    // All per-period, per-half and overtime limits are copied whatever the style,
                    // so the set the style does not use still carries the warehouse numbers.
                    rules.MaxTimeoutsCountPeriod1 = setup.Timeouts.TimeoutsPeriod1;
                    rules.MaxTimeoutsCountPeriod2 = setup.Timeouts.TimeoutsPeriod2;
                    rules.MaxTimeoutsCountPeriod3 = setup.Timeouts.TimeoutsPeriod3;
                    rules.MaxTimeoutsCountPeriod4 = setup.Timeouts.TimeoutsPeriod4;
                    rules.MaxTimeoutsCountHalf1 = setup.Timeouts.TimeoutsHalf1;
                    rules.MaxTimeoutsCountHalf2 = setup.Timeouts.TimeoutsHalf2;
                    rules.MaxTimeoutsCountOvertime = setup.Timeouts.TimeoutsExtraTime;
                }
            }

            return viewModel;
        }

        /// <summary>
        /// Fills one side's info, roster and staff. A null team returns at once, leaving that side
        /// exactly as the view model had it, including its members.
        /// </summary>
        private static void SetTeam(GameSetupViewModel viewModel, TeamIdDto teamId, Team team)
        {
            if (team == null)
            {
                return;
            }

            var info = teamId == TeamIdDto.Team1 ? viewModel.Team1Info : viewModel.Team2Info;
            // A missing warehouse team id becomes 0.
            info.DwhTeamId = team.Details?.TeamId ?? 0;
            info.Name = team.Details?.TeamName;
            info.ShortName = team.Details?.TeamNickname;
            info.ShortCode = team.Details?.TeamCode;
            info.NameInternational = team.Details?.TeamNameInternational;
            info.ShortNameInternational = team.Details?.TeamNicknameInternational;
            info.CodeInternational = team.Details?.TeamCodeInternational;
            info.Website = team.Details?.Website;

            // Players are handed to SetAndOrderPlayers instead of being assigned. Gender goes
            // through ConvertTo, which parses by member name and throws when the warehouse gender
            // has no hub member of the same name; height becomes text, and every player is marked
            // active.
            viewModel.SetAndOrderPlayers(teamId, (team.Players ?? new Player[0]).Select(p => new PlayerViewModel
            {
                PersonId = p.PersonId, ExternalId = p.ExternalId, ShirtNumber = p.ShirtNumber, Position = p.PlayingPosition,
                Name = p.FirstName, Surname = p.FamilyName, InternationalName = p.InternationalFirstName,
                InternationalSurname = p.InternationalFamilyName, TvName = p.TvName, Nickname = p.NickName,
                NamePronunciation = p.NamePronunciation, ScoreboardName = p.ScoreboardName, Dob = p.DateOfBirth,
                Gender = p.Gender.HasValue ? p.Gender.Value.ConvertTo<Gender>() : null,
                NationalityCode = p.NationalityCode, NationalityCodeIoc = p.NationalityCodeIoc, Nationality = p.Nationality,
                Height = p.Height?.ToString(), IsActive = true
            }));

            // Only head coaches, coaches and assistant coaches survive ToTeamMemberType; all other
            // staff of the team are dropped.
            var members = (team.Staff ?? new Staff[0])
                .Select(s => new { Staff = s, Type = ToTeamMemberType(s.StaffType) })
                .Where(m => m.Type != null)
                .Select(m => new TeamMemberViewModel
                {
                    Type = m.Type, PersonId = m.Staff.PersonId, ExternalId = m.Staff.ExternalId, Name = m.Staff.FirstName,
                    Surname = m.Staff.FamilyName, InternationalName = m.Staff.InternationalFirstName,
                    InternationalSurname = m.Staff.InternationalFamilyName, TvName = m.Staff.TvName, Nickname = m.Staff.NickName,
                    NamePronunciation = m.Staff.NamePronunciation, Country = m.Staff.Nationality, IsActive = true
                }).ToArray();
            // Members are assigned first and EnsureTeamMembers is then called with the side's
            // number, 1 or 2, matching the side chosen for the info above.
            if (teamId == TeamIdDto.Team1)
            {
                viewModel.Team1Members = members;
                viewModel.EnsureTeamMembers(1);
            }
            else
            {
                viewModel.Team2Members = members;
                viewModel.EnsureTeamMembers(2);
            }
        }

        /// <summary>
        /// Returns null for every staff type not listed, including coaches and a null staff type;
        /// the officials query relies on that null to filter them out.
        /// </summary>
        private static OfficialTypeDto? ToOfficialType(StaffType? staffType)
        {
            switch (staffType)
            {
                case StaffType.Referee: return OfficialTypeDto.Referee;
                case StaffType.Umpire: return OfficialTypeDto.Umpire;
                case StaffType.Commissioner: return OfficialTypeDto.Commissioner;
                case StaffType.Scorekeeper: return OfficialTypeDto.Scorekeeper;
                case StaffType.AssistantScorekeeper: return OfficialTypeDto.AsstScorekeeper;
                case StaffType.Timekeeper: return OfficialTypeDto.Timekeeper;
                default: return null;
            }
        }

        /// <summary>
        /// HeadCoach and Coach both become Coach, so the view model cannot tell them apart; every
        /// other type, and null, gives null.
        /// </summary>
        private static TeamMemberTypeDto? ToTeamMemberType(StaffType? staffType)
        {
            switch (staffType)
            {
                case StaffType.HeadCoach:
                case StaffType.Coach: return TeamMemberTypeDto.Coach;
                case StaffType.AssistantCoach: return TeamMemberTypeDto.AssistantCoach;
                default: return null;
            }
        }
    }
}
