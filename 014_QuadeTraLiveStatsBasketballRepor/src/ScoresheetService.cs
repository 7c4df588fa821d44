/*
 * Builds a basketball scoresheet model for one fixture from the aggregated game value and that
 * fixture's ruleset, and separately works out whether the scoresheet header needs the
 * unofficial-results watermark. GetScoresheetModel first builds teams, officials, game details,
 * player participations and display settings in InitModel. It then replays every game action in
 * log order, sending each to the HandleAction overload that matches its runtime type, and collects
 * the fouls as it goes. After the loop, the collected fouls go to the foul tracker in one call and
 * its result goes to FoulCalculator. Completed-period handling then crosses out timeouts and boxes
 * and finalizes score and challenges. The three injected dependencies are the only fields, and
 * each public call fetches the aggregated value and ruleset again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Calculators;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Team;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Timeouts;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures.Extensions;
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet
{
    public sealed class ScoresheetService
    {
        private readonly IGameAggregator _gameAggregator;
        private readonly IGameRulesetProvider _rulesetProvider;
        /// <summary>
        /// Called once per GetScoresheetModel, after the action loop, with an array holding every
        /// foul of the game.
        /// </summary>
        private readonly IFoulTracker _foulTracker;

        public ScoresheetService(IGameAggregator gameAggregator, IGameRulesetProvider rulesetProvider,
            IFoulTracker foulTracker)
        {
            _gameAggregator = gameAggregator;
            _rulesetProvider = rulesetProvider;
            _foulTracker = foulTracker;
        }

        /// <summary>
        /// The watermark flag is false only when a non-pending GameResult signature exists and the
        /// configuration does not make the watermark permanent. For example, a signed result with
        /// the permanent setting off gives false, and a pending signature gives true.
        /// </summary>
        public ScoresheetHeaderData GetScoresheetHeaderData(ScoresheetContext context)
        {
            var gameValue = _gameAggregator.GetAggregatedValue(context.FixtureId);
            var configuration = _rulesetProvider.GetGameRuleset(context.FixtureId).Report.Configuration.Scoresheet;

            var headerData = new ScoresheetHeaderData
            {
                // Show Unofficial game results until the game result signature has been given.
                // OR when Unofficial watermark is configured to be permanent
                IncludeUnofficialResultsWatermark = AreGameResultsOfficial(gameValue) is false ||
                                                    configuration.IsUnofficialResultsWatermarkPermanent
            };
            return headerData;
        }

        /// <summary>
        /// The order is fixed: the model and its running-score cells exist before actions are
        /// replayed, player fouls are processed only after the whole log has been read, and
        /// completed periods are handled last.
        /// </summary>
        public ScoresheetModel GetScoresheetModel(ScoresheetContext context)
        {
            var gameValue = _gameAggregator.GetAggregatedValue(context.FixtureId);
            var ruleset = _rulesetProvider.GetGameRuleset(context.FixtureId);

            var configuration = ruleset.Report.Configuration.Scoresheet;
            var timeoutRules = ruleset.Timeout;

            var scoresheetModel = InitModel(context, gameValue, configuration, ruleset);

            // The value starts at the full period length, so a log with no game actions still
            // passes a time to the completed-period handling. Each action then overwrites it with
            // its period clock time, leaving the last action's time after the loop.
            TimeSpan? lastGameActionTime = TimeSpan.FromSeconds(ruleset.Game.PeriodLengthInSeconds.Value);
            var fouls = new List<Foul>();

            // Handlers run in the order GetGameActions returns the actions, so each one sees the
            // model as left by earlier actions.
            foreach (var action in gameValue.ActionLog.GetGameActions<GameAction>())
            {
                // The dynamic cast makes overload resolution happen at runtime on the action's
                // concrete type, so a TimeOutModel reaches the TimeOutModel overload. A type
                // without its own overload falls to the GameAction overload, which does nothing.
                HandleAction((dynamic)action, scoresheetModel, ruleset);

                lastGameActionTime = action.InGameTime.PeriodTime.Time;

                // A foul is both passed to HandleAction for team fouls and collected here for
                // player foul processing. A foul excluded from team fouls is still collected. Its
                // period keeps only the number and overtime flag, with a zero time.
                if (action is FoulModel aggregatedFoul)
                {
                    // Add foul to later be resent to IFoulTracker to get crossouts
                    fouls.Add(new Foul
                    {
                        FixtureId = context.FixtureId,
                        Id = action.Id,
                        PersonReference = aggregatedFoul.Person.ToCommonPersonReference(),
                        FreeThrowsAwarded = aggregatedFoul.AwardedFreeThrowsCount.ToInteger(),
                        Period = new DataContracts.Events.PeriodControl.PeriodInfoDto(aggregatedFoul.InGameTime.Period.Number, TimeSpan.Zero,
                            aggregatedFoul.InGameTime.Period.IsOvertime),
                        IsCompensation = aggregatedFoul.IsCompensated,
                        TeamId = aggregatedFoul.TeamId,
                        Type = aggregatedFoul.Subtype
                    });
                }
            }

            // When the game has no fouls, an empty array is still sent to the tracker and its
            // result is still processed.
            FoulCalculator.ProcessFouls(scoresheetModel, _foulTracker.CalculateFouls(context.FixtureId, fouls.ToArray()),
                ruleset);

            HandleCompletedPeriods(scoresheetModel, lastGameActionTime, configuration, timeoutRules, gameValue);

            return scoresheetModel;
        }

        /// <summary>
        /// Both an empty signature list and a list without a GameResult entry count as not
        /// official. Only a GameResult signature that is not pending makes the result official.
        /// </summary>
        private bool AreGameResultsOfficial(GameValue gameValue)
        {
            var gameSignatures = gameValue.GameSetup.PostGameSignatures;

            if (gameSignatures.Length == 0)
            {
                return false;
            }

            if (!gameSignatures.TryGet(SignatureTypeDto.GameResult, out var gameResultSignature))
            {
                return false;
            }

            return !gameResultSignature.IsPending();
        }

        /// <summary>
        /// Team details, officials and signatures are filled from the game setup and context, and
        /// participation comes from the action log. Running-score cells, empty row counts and the
        /// configuration values the model carries are then set.
        /// </summary>
        private static ScoresheetModel InitModel(ScoresheetContext context, GameValue gameValue,
            ScoresheetConfiguration configuration,
            IGameRuleset ruleset)
        {
            // Team one is home when its details are missing or its advantage is Home or Unknown.
            // Any other advantage makes team two home, and the home team then gets
            // TeamIdDto.Team2.
            var homeTeamIsTeamOne = gameValue.GameSetup.TeamOne.Details?.TeamAdvantage is null or TeamAdvantageDto.Home or TeamAdvantageDto.Unknown;

            var homeTeam = homeTeamIsTeamOne ? gameValue.GameSetup.TeamOne : gameValue.GameSetup.TeamTwo;
            var awayTeam = homeTeamIsTeamOne ? gameValue.GameSetup.TeamTwo : gameValue.GameSetup.TeamOne;

            var scoresheetModel = new ScoresheetModel
            {
                GameInformation = ParseGameDetails(gameValue, context.NamesFormat),
                HomeTeam = ParseTeam(homeTeam, context.NamesFormat,
                    homeTeamIsTeamOne ? TeamIdDto.Team1 : TeamIdDto.Team2, ruleset, configuration,
                    gameValue.GameSetup.GameInfo, context.Signatures),
                AwayTeam = ParseTeam(awayTeam, context.NamesFormat,
                    homeTeamIsTeamOne ? TeamIdDto.Team2 : TeamIdDto.Team1, ruleset, configuration,
                    gameValue.GameSetup.GameInfo, context.Signatures),
                Officials = ParseOfficials(gameValue.GameSetup.Officials, context.Signatures),
                Protest = ParseProtest(context.Signatures),
                LastEndedPeriodUtcTimeStamp = gameValue.GameState.LastEndedPeriodTimeStampUtc,
                IsGameEnded = gameValue.GameState.MatchInfo.IsFinished,
                IsGameCompleted = gameValue.GameState.MatchInfo.IsCompleted
            };

            // Participations are read from the action-log team with the same TeamIdDto given to
            // ParseTeam, so home and away stay consistent with the parsed rosters.
            RegisterParticipations(scoresheetModel.HomeTeam,
                homeTeamIsTeamOne
                    ? gameValue.ActionLog.GetTeam(TeamIdDto.Team1)
                    : gameValue.ActionLog.GetTeam(TeamIdDto.Team2), configuration);
            RegisterParticipations(scoresheetModel.AwayTeam,
                homeTeamIsTeamOne
                    ? gameValue.ActionLog.GetTeam(TeamIdDto.Team2)
                    : gameValue.ActionLog.GetTeam(TeamIdDto.Team1), configuration);

            // Runs after both teams are built and before any action is replayed.
            ScoreCalculator.EnsureRunningScoreCellsPresent(scoresheetModel, ruleset);

            // Pads the player table up to the configured minimum. A minimum of 12 with 10 active
            // players gives 2 empty rows, while 14 players gives 0 rather than -2.
            scoresheetModel.HomeTeam.EmptyPlayerRows = Math.Max(
                configuration.Team.MinimumPlayerRowsCount - scoresheetModel.HomeTeam.Players.Length, 0);
            scoresheetModel.AwayTeam.EmptyPlayerRows = Math.Max(
                configuration.Team.MinimumPlayerRowsCount - scoresheetModel.AwayTeam.Players.Length, 0);

            // Foul box counts, running-score layout and inks are copied from the ruleset
            // configuration into the model's own configuration section.
            scoresheetModel.Configuration.Teams.PlayerRegularFoulsCount = configuration.Fouls.PlayerRegularFoulsCount;

            scoresheetModel.Configuration.Teams.CoachRegularFoulsCount = configuration.Fouls.CoachRegularFoulsCount;

            scoresheetModel.Configuration.Score.ColumnCount = configuration.RunningScore.ColumnCount;

            scoresheetModel.Configuration.Score.MaxPoints = configuration.RunningScore.MaxPoints;

            // Each of the four regular periods has its own ink, while all overtime periods share
            // one.
            scoresheetModel.Configuration.Ink.FirstPeriodInk = configuration.ReportInk.FirstPeriodInk;
            scoresheetModel.Configuration.Ink.SecondPeriodInk = configuration.ReportInk.SecondPeriodInk;
            scoresheetModel.Configuration.Ink.ThirdPeriodInk = configuration.ReportInk.ThirdPeriodInk;
            scoresheetModel.Configuration.Ink.FourthPeriodInk = configuration.ReportInk.FourthPeriodInk;

            scoresheetModel.Configuration.Ink.OvertimesInk = configuration.ReportInk.OvertimePeriodsInk;
            return scoresheetModel;
        }

        /// <summary>
        /// When GameInfo is null, all four fields come out null instead of throwing.
        /// </summary>
        private static Models.GameInformation ParseGameDetails(GameValue value, NamesFormat namesFormat)
        {
            var gameDetails = new Models.GameInformation
            {
                Number = value.GameSetup.GameInfo?.GameNumber,
                ScheduledOnUtc = value.GameSetup.GameInfo?.ScheduledOn,
                Place = value.GameSetup.GameInfo?.Venue(namesFormat),
                Competition = value.GameSetup.GameInfo?.CompetitionName(namesFormat)
            };

            return gameDetails;
        }

        /// <summary>
        /// The protest holds only the cropped protest signature taken from the context signatures.
        /// </summary>
        private static Models.Protest ParseProtest(
            Models.Signature[] signatures)
        {
            var protest = new Models.Protest { Signature = signatures.GetProtestCroppedSignature() };
            return protest;
        }

        /// <summary>
        /// Deleted officials are dropped. The result keeps the remaining officials in their list
        /// order and at the same count, so officials with a null role are still included.
        /// </summary>
        private static Models.Official[] ParseOfficials(OfficialInfoDtoV2[] officials,
            Models.Signature[] signatures)
        {
            var filteredOfficials = officials.Where(x => x.IsDeleted is false).ToArray();

            var umpireCounter = 0;

            var result = new Models.Official[filteredOfficials.Length];

            for (var i = 0; i < filteredOfficials.Length; i++)
            {
                // Officials with the generic Umpire type are given umpire slots in list order. The first
                // becomes Umpire1 and every later one becomes Umpire2. Types outside the listed
                // ones get a null role.
                OfficialRole? role = filteredOfficials[i].OfficialType switch
                {
                    OfficialTypeDto.Umpire => umpireCounter switch
                    {
                        0 => OfficialRole.Umpire1,
                        > 0 => OfficialRole.Umpire2
                    },
                    OfficialTypeDto.Referee => OfficialRole.CrewChief,
                    OfficialTypeDto.Umpire1 => OfficialRole.Umpire1,
                    OfficialTypeDto.Umpire2 => OfficialRole.Umpire2,
                    OfficialTypeDto.Scorekeeper => OfficialRole.Scorer,
                    OfficialTypeDto.AsstScorekeeper => OfficialRole.AssistantScorer,
                    OfficialTypeDto.Timekeeper => OfficialRole.Timer,
                    OfficialTypeDto.ShotClockOperator => OfficialRole.ShotClockOperator,
                    _ => null
                };

                // The counter only ever moves from 0 to 1, which is all the switch above needs to
                // tell the first generic Umpire from the rest.
                if (filteredOfficials[i].OfficialType == OfficialTypeDto.Umpire && umpireCounter == 0)
                {
                    umpireCounter++;
                }

                result[i] = new Models.Official
                {
                    LiveStatsId = filteredOfficials[i].Id.LiveStatsId,
                    Name = filteredOfficials[i].Name,
                    Surname = filteredOfficials[i].Surname,
                    CountryCode = filteredOfficials[i].NationalityCodeIoc,
                    Role = role,
                    Signature = role.GetCroppedSignature(signatures)
                };
            }

            return result;
        }

        /// <summary>
        /// Only active players are listed, ordered by the ShirtNumber value built from each shirt
        /// number rather than by the raw field. The captain flag and license digits are set per
        /// player.
        /// </summary>
        private static Models.Team.Team ParseTeam(SharedAggregators.Setups.Models.TeamModel team, NamesFormat namesFormat, TeamIdDto teamId,
            IGameRuleset ruleset, ScoresheetConfiguration configuration, 
            GeneralGameInfoDtoV2 generalGameInfo,
            Models.Signature[] signatures)
        {
            var players = team.Players.Where(p => p.IsActive)
                .OrderBy(p => new ShirtNumber(p.ShirtNumber)).Select(p => new Player
                {
                    LiveStatsId = p.Id.LiveStatsId,
                    Name = p.GetFirstName(namesFormat),
                    Surname = p.GetLastName(namesFormat),
                    ShirtNumber = p.ShirtNumber,
                    IsCaptain = p.IsCaptain,
                    LicenseLastDigits = GetLicenseLastDigits(p.License, configuration.Team)
                }).ToArray();

            // The first member typed as Coach or PlayerAsCoach fills the head coach slot. The flag
            // below is true only when that member is also a captain among the listed players,
            // meaning a captain acting as coach.
            var coachModel = team.Members.FirstOrDefault(m => m.Type is TeamMemberTypeDto.Coach or TeamMemberTypeDto.PlayerAsCoach);

            // The captain-as-coach check is false when there is no coach member, because no
            // player's id can match a null id. Only the head coach receives the team's cropped
            // coach signature.
            var headCoach = CreateCoach(coachModel,
                players.Any(x => x.LiveStatsId == coachModel?.Id.LiveStatsId && x.IsCaptain),
                teamId.GetCoachCroppedSignature(signatures));

            // The assistant coach never gets a signature or the captain-as-coach flag, so its
            // signature ends up as an empty string.
            var assistantCoach = CreateCoach(
                team.Members.FirstOrDefault(m => m.Type is TeamMemberTypeDto.AssistantCoach),
                false);

            var scoresheetTeam = new Models.Team.Team
            {
                Name = team.Details.GetName(namesFormat),
                Players = players,
                HeadCoach = headCoach,
                AssistantCoach = assistantCoach,
                TeamId = teamId,
                TeamFoulsInfo = TeamFoulCalculator.InitializeTeamFoulsInfo(ruleset, configuration),
                HeadCoachChallengesInfo = HeadCoachChallengeCalculator.InitializeHeadCoachChallengesInfo(ruleset, generalGameInfo)
            };

            return scoresheetTeam;

            // Captures namesFormat and configuration from ParseTeam. A null member gives
            // LiveStatsId 0 and empty license digits, and a missing signature becomes an empty
            // string.
            Coach CreateCoach(TeamMemberInfoDtoV2 coach, bool isCaptain, string signature = null)
            {
                return new Coach
                {
                    LiveStatsId = coach?.Id.LiveStatsId ?? 0,
                    Name = coach.GetFirstName(namesFormat),
                    Surname = coach.GetLastName(namesFormat),
                    LicenseLastDigits = GetLicenseLastDigits(coach?.License, configuration.Team),
                    Signature = signature ?? string.Empty,
                    IsCaptainAsCoach = isCaptain
                };
            }
        }

        /// <summary>
        /// Takes the last N characters of the license, where N is ShowLicenseLastDigitsCount, and
        /// optionally pads with zeros. With N=4, "123456" gives "3456". "12" is shorter than 4, so
        /// it is kept whole and becomes "0012" with leading zeros or stays "12" without them. Blank
        /// input gives an empty string.
        /// </summary>
        internal static string GetLicenseLastDigits(string license, TeamConfiguration configuration)
        {
            if (string.IsNullOrWhiteSpace(license))
            {
                return string.Empty;
            }

            var lastDigits = license.Length < configuration.ShowLicenseLastDigitsCount
                ? license
                : license[^configuration.ShowLicenseLastDigitsCount..];

            if (configuration.InsertLicenseLeadingZeroes)
            {
                return lastDigits.PadLeft(configuration.ShowLicenseLastDigitsCount, '0');
            }

            return lastDigits;
        }

        /// <summary>
        /// Only players already on the scoresheet roster are updated, so players filtered out in
        /// ParseTeam are skipped. A player without a participation record gets neither mark.
        /// </summary>
        private static void RegisterParticipations(Models.Team.Team scoresheetTeam, TeamModel aggregatedTeam,
            ScoresheetConfiguration configuration)
        {
            foreach (var aggregatedPlayer in aggregatedTeam.Players)
            {
                var scoresheetPlayer = scoresheetTeam.Players.FirstOrDefault(x =>
                    x.LiveStatsId == aggregatedPlayer.Id.LiveStatsId);
                if (scoresheetPlayer is null)
                {
                    continue;
                }

                // A starter with a recorded participation is registered twice, once as starter
                // using both its foreground color and the configured blue ink, and once as
                // participated below.
                if (aggregatedPlayer.IsStarter && aggregatedPlayer.ParticipationRegisteredOn is not null)
                {
                    scoresheetPlayer.RegisterStarter(aggregatedPlayer.ParticipationRegisteredOn.GetForegroundColor(configuration), configuration.ReportInk.BlueInk);
                }

                if (aggregatedPlayer.ParticipationRegisteredOn is not null)
                {
                    scoresheetPlayer.RegisterParticipated(aggregatedPlayer.ParticipationRegisteredOn.GetForegroundColor(configuration));
                }
            }
        }

        /// <summary>
        /// Fallback overload chosen at runtime for any action type that has no more specific
        /// overload.
        /// </summary>
        private static void HandleAction(GameAction gameAction, ScoresheetModel scoresheetModel, IGameRuleset ruleset)
        {
            // Take no action for miscellaneous action types.
        }

        private static void HandleAction(TimeOutModel timeout, ScoresheetModel scoresheetModel, IGameRuleset ruleset)
        {
            TimeoutCalculator.UpdateScoresheetModel(timeout, scoresheetModel, ruleset);
        }

        private static void HandleAction(FieldGoalModel fieldGoal, ScoresheetModel scoresheetModel,
            IGameRuleset ruleset)
        {
            ScoreCalculator.UpdateScoresheetModel(fieldGoal, scoresheetModel, ruleset);
        }

        private static void HandleAction(FreeThrowModel freeThrow, ScoresheetModel scoresheetModel, IGameRuleset ruleset)
        {
            ScoreCalculator.UpdateScoresheetModel(freeThrow, scoresheetModel, ruleset);
        }

        /// <summary>
        /// The list of subtypes not counted as team fouls is read from the ruleset on every foul. A
        /// foul whose subtype is on that list leaves the team foul tally unchanged.
        /// </summary>
        private static void HandleAction(FoulModel foul, ScoresheetModel scoresheetModel, IGameRuleset ruleset)
        {
            var notCountableFouls = ruleset.Foul.Configuration.FoulTypesNotCountedAsTeamFouls.Value
                .ToActionSubtypes();
            if (foul.Subtype.NotIn(notCountableFouls))
            {
                TeamFoulCalculator.UpdateScoresheetModel(foul, scoresheetModel);
            }
        }

        private static void HandleAction(HeadCoachChallengeModel challenge, ScoresheetModel scoresheetModel,
            IGameRuleset ruleset)
        {
            HeadCoachChallengeCalculator.UpdateScoresheetModel(challenge, scoresheetModel, ruleset);
        }

        /// <summary>
        /// Runs once, after every action and foul has been applied. Timeout cross-outs use the last
        /// action's time, and foul box cross-outs follow the player fouls processed before this
        /// call.
        /// </summary>
        private static void HandleCompletedPeriods(ScoresheetModel scoresheetModel, TimeSpan? lastGameActionTime,
            ScoresheetConfiguration scoresheetConfiguration, TimeoutRules timeoutRules, GameValue gameValue)
        {
            TimeoutCalculator.CrossOutCompletedPeriods(scoresheetModel, lastGameActionTime, scoresheetConfiguration,
                timeoutRules, gameValue);
            TeamFoulCalculator.RuleOutFoulsInCompletedPeriods(scoresheetModel, gameValue);
            ScoreCalculator.HandleGameEnd(scoresheetModel, gameValue);
            FoulCalculator.CrossOutUnusedBoxes(scoresheetModel, scoresheetConfiguration, gameValue);
            HeadCoachChallengeCalculator.HandleGameEnd(scoresheetModel);
        }
    }
}
