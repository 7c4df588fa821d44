/*
 * Turns a stored pre-game setup into the hub's game models: game details, rules, officials and
 * both teams. Details and rules start from defaults taken from the fixture configuration, and only
 * the values present in the pre-game data are laid over them. Officials and team staff with no
 * visible name data are skipped, and unsupported types are logged and dropped. The instance only
 * reads its two fields, so its public methods can be called in any order and more than once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using PreGameData = QuadeTra.LiveStats.Football.LocalStorage.PreGameData;
using FixtureConfiguration = QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration.FixtureConfiguration;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Translators
{
    public sealed class PreGameDataTranslator
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<PreGameDataTranslator>();

        private readonly PreGameData.GameSetup _gameSetup;
        private readonly FixtureConfiguration _fixtureConfiguration;

        /// <summary>
        /// Only gameSetup is checked for null; the configuration is stored as given and is read by
        /// every public method.
        /// </summary>
        public PreGameDataTranslator(PreGameData.GameSetup gameSetup, FixtureConfiguration fixtureConfiguration)
        {
            Guard.ArgumentNotNull(gameSetup, nameof (gameSetup));
            this._gameSetup = gameSetup;
            this._fixtureConfiguration = fixtureConfiguration;
        }

        /// <summary>
        /// Configuration defaults come first, then the competition name, then the match data and
        /// then the venue data. Match data can therefore replace the default neutral-venue and
        /// conference flags.
        /// </summary>
        public GameDetails TranslateGameDetails()
        {
            var gameDetails = GameDetails.GetDefault(this._fixtureConfiguration.IsConferenceGameEnabled, this._fixtureConfiguration.IsNeutralVenueEnabled, EventTranslator.Translate(this._fixtureConfiguration.DefaultTemperatureUnit));
            gameDetails.CompetitionName = this._gameSetup.Competition?.Name?.Local;
            if (this._gameSetup.Match != null)
                Hubs.Games.Translators.PreGameDataTranslator.ApplyMatchData(gameDetails, this._gameSetup.Match);
            if (this._gameSetup.Venue != null)
                Hubs.Games.Translators.PreGameDataTranslator.ApplyVenueData(gameDetails, this._gameSetup.Venue);
            return gameDetails;
        }

        /// <summary>
        /// Starts from configuration defaults and changes only the fields the pre-game rules
        /// actually carry.
        /// </summary>
        public Rules TranslateGameRules()
        {
            var rules = Rules.Default(this._fixtureConfiguration.IsReverseClockOptionEnabled, this._fixtureConfiguration.ExtraTimeDefaultValueInMinutes, this._fixtureConfiguration.IsGoldenGoalEnabled, this._fixtureConfiguration.IsNumberOfSubstitutionUnlimited);
            if (this._gameSetup.Rules != null)
                Hubs.Games.Translators.PreGameDataTranslator.ApplyRules(rules, this._gameSetup.Rules);
            return rules;
        }

        /// <summary>
        /// Maps officials in input order. The first assistant referee becomes AssistantReferee1 and
        /// every later one becomes AssistantReferee2. An official is active only if no earlier kept
        /// official has the same type. For example, referee, assistant, assistant, assistant gives
        /// Referee active, AR1 active, AR2 active and a second AR2 inactive.
        /// </summary>
        public Official[] TranslateOfficials()
        {
            if (this._gameSetup.Officials == null || this._gameSetup.Officials.Length == 0)
                return Array.Empty<Official>();
            var list = new List<Official>();
            // Counts the assistant referees kept so far. Skipped people and other types never
            // increment it.
            var num = 0;
            foreach (var official1 in this._gameSetup.Officials)
            {
                // People with no visible name data are skipped before the switch, so they take no
                // assistant slot.
                if (!this.DoesNotHaveVisibleValues((PreGameData.Person) official1))
                {
                    OfficialType? nullable1;
                    OfficialType? nullable2;
                    switch (official1.OfficialType)
                    {
                        case PreGameData.OfficialType.Referee:
                            nullable1 = new OfficialType?(OfficialType.Referee);
                            break;
                        case PreGameData.OfficialType.AssistantReferee:
                            ++num;
                            nullable2 = new OfficialType?(num != 1 ? OfficialType.AssistantReferee2 : OfficialType.AssistantReferee1);
                            nullable1 = nullable2;
                            break;
                        case PreGameData.OfficialType.FourthOfficial:
                            nullable1 = new OfficialType?(OfficialType.FourthOfficial);
                            break;
                        case PreGameData.OfficialType.MatchCommissioner:
                            nullable1 = new OfficialType?(OfficialType.MatchCommissioner);
                            break;
                        case PreGameData.OfficialType.AlternateOfficial:
                            nullable1 = new OfficialType?(OfficialType.AlternateOfficial);
                            break;
                        default:
                            Hubs.Games.Translators.PreGameDataTranslator._logger.Error("Unsupported official type {0} detected. Skipping", (object) official1.OfficialType);
                            // An empty nullable marks this official to be left out below.
                            nullable1 = new OfficialType?();
                            break;
                    }
                    if (nullable1.HasValue)
                    {
                        var official2 = Hubs.Games.Translators.PreGameDataTranslator.ConvertPerson<Official>((PreGameData.Person) official1);
                        official2.OfficialType = nullable1.Value;
                        // The list is checked before the add, so only the first official of each
                        // type is active.
                        official2.IsActive = list.All<Official>(o => o.OfficialType != official2.OfficialType);
                        list.Add(official2);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// The other team is passed as the opponent so that home and away can be set by comparing
        /// the two teams.
        /// </summary>
        public Team GetTeamOne()
        {
            return this.GetTeam(TeamId.TeamOne, this._gameSetup.TeamOne, this._gameSetup.TeamTwo);
        }

        public Team GetTeamTwo()
        {
            return this.GetTeam(TeamId.TeamTwo, this._gameSetup.TeamTwo, this._gameSetup.TeamOne);
        }

        /// <summary>
        /// When a venue is present, each field is overwritten, even with null if the venue lacks
        /// that part.
        /// </summary>
        private static void ApplyVenueData(GameDetails details, PreGameData.Venue venue)
        {
            details.Country = venue.Country?.Name;
            details.City = venue.City;
            details.Venue = venue.Name?.Local;
            details.Pitch = venue.Court;
        }

        private static void ApplyMatchData(GameDetails details, PreGameData.Match match)
        {
            details.MatchId = match.MatchId?.Id;
            details.ExternalId = match.MatchId?.ExternalId;
            // A missing scheduled time falls back to the current UTC time at the moment of
            // translation.
            details.ScheduledOn = match.ScheduledTimeUtc ?? DateTime.UtcNow;
            details.Number = match.Number;
            details.IsNeutralVenue = match.AtNeutralVenue;
            details.IsConferenceGame = match.InConference;
        }

        /// <summary>
        /// Each field is copied only when the pre-game value is present. Durations become whole
        /// milliseconds through an int cast, so 45 minutes becomes 2,700,000.
        /// </summary>
        private static void ApplyRules(Rules rules, PreGameData.Rules preGame)
        {
            if (preGame.IsOvertimeAllowed.HasValue)
                rules.CanGameGoToExtraTime = preGame.IsOvertimeAllowed.Value;
            if (preGame.IsGoldenGoalEnabled.HasValue)
                rules.IsGoldenGoalEnabled = preGame.IsGoldenGoalEnabled.Value;
            if (preGame.OvertimeLength.HasValue)
                rules.ExtraTimeHalfLengthMilliseconds = (int) preGame.OvertimeLength.Value.TotalMilliseconds;
            if (preGame.HalfLength.HasValue)
                rules.HalfLengthMilliseconds = (int) preGame.HalfLength.Value.TotalMilliseconds;
            // Only two halves are accepted. Any other count is logged and the default stays.
            if (preGame.NumberOfHalves.HasValue)
            {
                if (preGame.NumberOfHalves.Value != 2)
                    Hubs.Games.Translators.PreGameDataTranslator._logger.Warn("Number of halves in pre-match data is not supported: {0}. Value ignored.", (object) preGame.NumberOfHalves.Value);
                else
                    rules.NumberOfHalves = 2;
            }
            if (preGame.IsPenaltyShootOutAllowed.HasValue)
                rules.CanUsePenaltyShootOuts = new bool?(preGame.IsPenaltyShootOutAllowed.Value);
            if (preGame.IsClockRunningDownwards.HasValue)
                rules.IsClockRunningDownwards = preGame.IsClockRunningDownwards.Value;
            // A null or empty formula keeps the configured default.
            if (!string.IsNullOrEmpty(preGame.EfficiencyFormula))
                rules.EfficiencyFormula = preGame.EfficiencyFormula;
            if (preGame.HalfTimeBreakLength.HasValue)
                rules.HalfTimeBreakLengthMilliseconds = (int) preGame.HalfTimeBreakLength.Value.TotalMilliseconds;
            if (preGame.SinBinTime.HasValue)
                rules.SinBinTimeMilliseconds = (int) preGame.SinBinTime.Value.TotalMilliseconds;
            if (preGame.WarmUpTime.HasValue)
                rules.WarmupTimeMilliseconds = (int) preGame.WarmUpTime.Value.TotalMilliseconds;
            // Only 7 to 11 players, both ends included, are accepted. For example, 5 is logged and
            // ignored.
            if (preGame.NumberOfPlayersOnField.HasValue)
            {
                var numberOfPlayers = preGame.NumberOfPlayersOnField.Value;
                if (numberOfPlayers > 11 || numberOfPlayers < 7)
                    Hubs.Games.Translators.PreGameDataTranslator._logger.Warn("Number of players on pitch in pre-match data is not valid: {0}. Value ignored.", (object) numberOfPlayers);
                else
                    rules.NumberOfPlayersOnField = numberOfPlayers;
            }
        }

        /// <summary>
        /// A team with the given Id is always returned. Without pre-game data it carries only that
        /// Id.
        /// </summary>
        private Team GetTeam(
          TeamId teamId,
          PreGameData.Team? preGame,
          PreGameData.Team? opponentPreGameTeam)
        {
            var team = new Team()
            {
                Id = teamId
            };
            if (preGame != null)
                this.ApplyTeamData(team, preGame, opponentPreGameTeam);
            return team;
        }

        private void ApplyTeamData(Team team, PreGameData.Team preGameTeam, PreGameData.Team? opponentPreGameTeam)
        {
            // When the pre-game id is missing, the numeric value of the TeamId enum is used
            // instead.
            team.DwhId = preGameTeam.TeamId?.Id ?? (int) team.Id;
            team.ExternalId = preGameTeam.TeamId?.ExternalId;
            team.Name = preGameTeam.Name?.Local;
            team.ShortName = preGameTeam.ShortName?.Local;
            team.ShortTeamCode = preGameTeam.ShortCode?.Local;
            // TranslateTeamMembers is lazy, so ToArray is what runs its filtering and logging.
            team.Staff = this.TranslateTeamMembers(preGameTeam.Members).ToArray<Staff>();
            team.SetPlayers(Hubs.Games.Translators.PreGameDataTranslator.TranslateTeamPlayers(preGameTeam.Players));
            team.CompetitionStatistics = Hubs.Games.Translators.PreGameDataTranslator.Translate(preGameTeam.CompetitionStatistics);
            team.ConferenceStatistics = Hubs.Games.Translators.PreGameDataTranslator.Translate(preGameTeam.ConferenceStatistics);
            // Without an opponent, TeamAdvantage is left as it was.
            if (opponentPreGameTeam == null)
                return;
            // Home or away is set only when exactly one of the two teams is the home competitor.
            // If both flags match, a warning is logged and nothing is set.
            if (preGameTeam.IsHomeCompetitor != opponentPreGameTeam.IsHomeCompetitor)
                team.TeamAdvantage = preGameTeam.IsHomeCompetitor ? TeamAdvantage.Home : TeamAdvantage.Away;
            else
                Hubs.Games.Translators.PreGameDataTranslator._logger.Warn("Home competitor values are identical ({0}) in pre-match data. Value ignored.", (object) preGameTeam.IsHomeCompetitor);
        }

        /// <summary>
        /// Null statistics stay null. Otherwise wins, losses and draws are copied.
        /// </summary>
        private static TeamStatistics? Translate(
          PreGameData.TeamStatistics? teamRecord)
        {
            if (teamRecord == null)
                return null;
            return new TeamStatistics()
            {
                Wins = teamRecord.Wins,
                Losses = teamRecord.Losses,
                Draws = teamRecord.Draws
            };
        }

        /// <summary>
        /// Yields staff lazily. People with no visible name data are skipped, types other than
        /// coach and assistant coach are logged and skipped, and every yielded member is active.
        /// </summary>
        private IEnumerable<Staff> TranslateTeamMembers(IEnumerable<PreGameData.TeamMember>? teamMembers)
        {
            if (teamMembers == null)
                yield break;
            foreach (var teamMember1 in teamMembers)
            {
                if (!this.DoesNotHaveVisibleValues((PreGameData.Person) teamMember1))
                {
                    StaffType type;
                    switch (teamMember1.MemberType)
                    {
                        case PreGameData.TeamMemberType.Coach:
                            type = StaffType.Coach;
                            break;
                        case PreGameData.TeamMemberType.AssistantCoach:
                            type = StaffType.AssistantCoach;
                            break;
                        default:
                            Hubs.Games.Translators.PreGameDataTranslator._logger.Error("Unsupported staff type {0} detected. Skipping", (object) teamMember1.MemberType);
                            // continue moves on to the next member, so nothing is yielded for an
                            // unsupported type.
                            continue;
                    }
                    var member = Hubs.Games.Translators.PreGameDataTranslator.ConvertPerson<Staff>((PreGameData.Person) teamMember1);
                    member.Type = type;
                    member.IsActive = true;
                    yield return member;
                }
            }
        }

        /// <summary>
        /// A person counts as invisible when both local name and surname are empty. When the
        /// country-for-officials setting is on, the nationality code must also be empty, so a
        /// person with only a nationality is kept. Staff go through this same check.
        /// </summary>
        private bool DoesNotHaveVisibleValues(PreGameData.Person person)
        {
            return !this._fixtureConfiguration.IsCountryForOfficialsEnabled ? string.IsNullOrEmpty(person.Name?.Local) && string.IsNullOrEmpty(person.Surname?.Local) : string.IsNullOrEmpty(person.Name?.Local) && string.IsNullOrEmpty(person.Surname?.Local) && string.IsNullOrEmpty(person.NationalityCodeIoc);
        }

        /// <summary>
        /// A null list gives an empty array. Players are not filtered by visibility.
        /// </summary>
        private static Player[] TranslateTeamPlayers(IEnumerable<PreGameData.Player>? players)
        {
            var source = players != null ? players.Select<PreGameData.Player, Player>(Hubs.Games.Translators.PreGameDataTranslator.TranslatePlayer).ToArray<Player>() : (Player[]?) null;
            return source ?? Array.Empty<Player>();
        }

        /// <summary>
        /// A missing captain or starter flag means false. IsActive follows the starter flag, so
        /// only starters begin active.
        /// </summary>
        private static Player TranslatePlayer(PreGameData.Player preGame)
        {
            var source = Hubs.Games.Translators.PreGameDataTranslator.ConvertPerson<Player>((PreGameData.Person) preGame);
            source.IsCaptain = preGame.IsCaptain ?? false;
            source.IsStarter = preGame.IsStarter ?? false;
            source.IsActive = preGame.IsStarter ?? false;
            // The shirt number is set here because ConvertPerson does not copy it.
            source.PlayingNumber = ((PreGameData.Person) preGame).ShirtNumber;
            source.Position = Hubs.Games.Translators.PreGameDataTranslator.Translate(preGame.PlayingPosition);
            source.CompetitionStatistics = Hubs.Games.Translators.PreGameDataTranslator.Translate(preGame.CompetitionStatistics);
            return source;
        }

        private static Statistics? Translate(PreGameData.Statistics? statistics)
        {
            if (statistics == null)
                return null;
            return new Statistics()
            {
                Goals = statistics.Goals,
                Draws = statistics.Draws,
                Losses = statistics.Losses,
                Wins = statistics.Wins,
                WinsAsGk = statistics.WinsAsGk,
                DrawsAsGk = statistics.DrawsAsGk,
                LossesAsGk = statistics.LossesAsGk
            };
        }

        /// <summary>
        /// A missing position stays null; a present one goes through the one-to-one map below.
        /// </summary>
        private static PlayingPosition? Translate(
          PreGameData.PlayingPosition? source)
        {
            if (!source.HasValue)
                return new PlayingPosition?();
            return new PlayingPosition?(Hubs.Games.Translators.PreGameDataTranslator.Translate(source.Value));
        }

        /// <summary>
        /// A value outside the listed positions throws ArgumentOutOfRangeException. Nothing here
        /// catches it, so it reaches the caller of GetTeamOne or GetTeamTwo.
        /// </summary>
        private static PlayingPosition Translate(
          PreGameData.PlayingPosition source)
        {
            switch (source)
            {
                case PreGameData.PlayingPosition.Striker:
                    return PlayingPosition.Striker;
                case PreGameData.PlayingPosition.LeftWinger:
                    return PlayingPosition.LeftWinger;
                case PreGameData.PlayingPosition.RightWinger:
                    return PlayingPosition.RightWinger;
                case PreGameData.PlayingPosition.LeftForward:
                    return PlayingPosition.LeftForward;
                case PreGameData.PlayingPosition.RightForward:
                    return PlayingPosition.RightForward;
                case PreGameData.PlayingPosition.CenterAttackingMidfield:
                    return PlayingPosition.CenterAttackingMidfield;
                case PreGameData.PlayingPosition.CenterDefensiveMidfield:
                    return PlayingPosition.CenterDefensiveMidfield;
                case PreGameData.PlayingPosition.LeftMidfield:
                    return PlayingPosition.LeftMidfield;
                case PreGameData.PlayingPosition.RightMidfield:
                    return PlayingPosition.RightMidfield;
                case PreGameData.PlayingPosition.CenterMidfield:
                    return PlayingPosition.CenterMidfield;
                case PreGameData.PlayingPosition.LeftBack:
                    return PlayingPosition.LeftBack;
                case PreGameData.PlayingPosition.RightBack:
                    return PlayingPosition.RightBack;
                case PreGameData.PlayingPosition.RightWingBack:
                    return PlayingPosition.RightWingBack;
                case PreGameData.PlayingPosition.LeftWingBack:
                    return PlayingPosition.LeftWingBack;
                case PreGameData.PlayingPosition.CenterBack:
                    return PlayingPosition.CenterBack;
                case PreGameData.PlayingPosition.GoalKeeper:
                    return PlayingPosition.GoalKeeper;
                case PreGameData.PlayingPosition.Forward:
                    return PlayingPosition.Forward;
                case PreGameData.PlayingPosition.Defender:
                    return PlayingPosition.Defender;
                case PreGameData.PlayingPosition.Midfielder:
                    return PlayingPosition.Midfielder;
                default:
                    throw new ArgumentOutOfRangeException(nameof (source), (object) source, (string?) null);
            }
        }

        /// <summary>
        /// Copies the fields common to every person: local and international name parts, nickname,
        /// IOC nationality code, both ids and date of birth. A missing name, nationality or id
        /// object leaves the matching fields null.
        /// </summary>
        private static TPerson ConvertPerson<TPerson>(
          PreGameData.Person preGamePersonData)
          where TPerson : Person, new()
        {
            return new TPerson()
            {
                Name = preGamePersonData.Name?.Local,
                Surname = preGamePersonData.Surname?.Local,
                InternationalName = preGamePersonData.Name?.International,
                InternationalSurname = preGamePersonData.Surname?.International,
                NickName = preGamePersonData.NickName,
                NationalityCodeIoc = preGamePersonData.Nationality?.IocCode,
                PersonId = preGamePersonData.PersonId?.Id,
                ExternalId = preGamePersonData.PersonId?.ExternalId,
                DateOfBirth = preGamePersonData.DateOfBirth
            };
        }
    }
}
