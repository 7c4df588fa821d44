/*
 * Aggregates the live state of one basketball fixture: game rules, team details, rosters, coaches,
 * officials, statisticians, match state and per-team scorers. Setup calls update private messages
 * in place. Team changes are handed on as new sequence messages only after State has left
 * NotStarted, while officials and statistician changes are handed on every time. StartPregame
 * moves State to PreGame and emits the setup, teams and officials messages together, so all three
 * must already exist. Clear resets the aggregate, and StartRebootstrapping runs Clear before the
 * base restart.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Aggregation;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators
{
    public sealed partial class MatchValue : AggregatedValueBase
    {
        #region Fields

        private const int TwoPointsIntValue = 2;
        private const int ThreePointsIntValue = 3;

        /// <summary>
        /// The same TimeProvider instance is also passed to the action message log, so both use one
        /// clock.
        /// </summary>
        private readonly TimeProvider _timeProvider;
        private readonly ActionMessageLog _gameActionMessages;
        private readonly MessageSequenceLog _sequenceLog;
        private PeriodInfoDto _currentPeriod;
        private int? _team1JumpBallPlayerId;
        private int? _team2JumpBallPlayerId;
        private Side _team1ShootingSide;
        private Side _team2ShootingSide;
        private SetupMessage _setupMessage;
        private TeamsMessage _teamsMessage;
        private OfficialsMessage _officialsMessage;
        private bool _isMatchInterrupted;
        private GeneralGameInfoDtoV2 _gameInfo;
        private DateTime? _matchStartTimeUtc;
        private ClockState _clockState;
        private int? _numberOfFlags;

        /// <summary>
        /// One scorer per team; GetTeamScorer picks between them, and Clear resets both.
        /// </summary>
        private readonly Scorer _scorer1 = new Scorer();
        private readonly Scorer _scorer2 = new Scorer();

        public LiveStreamStatus? LiveStreamStatus;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Both logs start empty; State keeps its default until Clear, StartPregame or another part
        /// of the class assigns it.
        /// </summary>
        public MatchValue(string fixtureId, TimeProvider timeProvider)
        {
            FixtureId = fixtureId;
            _timeProvider = timeProvider;

            _sequenceLog = new MessageSequenceLog();
            _gameActionMessages = new ActionMessageLog(timeProvider);
        }

        #endregion Constructor

        #region Properties

        public int LastSequenceId => _sequenceLog.LastSequenceId;

        public int? MatchCompleteMessageId => _sequenceLog.MatchCompleteMessageId;

        // We don't want to consider a match as complete if there is no setup.
        // This is because data warehouse doesn't keep any backups of setup
        // and expects its aggregates to always restart correctly.
        public override bool IsMessageReady => base.IsMessageReady && IsSetupReady;

        /// <summary>
        /// Needs the setup message, the officials message and two teams whose Detail and Players
        /// are both non-null; an empty Players array still counts, because only null is checked.
        /// </summary>
        private bool IsSetupReady => _setupMessage != null && _officialsMessage != null && IsTeamsSetupCompleted();

        public MatchStateDto State { get; private set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// The sequence log's result is copied into an array, so the caller gets the messages as
        /// they were at the time of the call.
        /// </summary>
        public IdMessageBase[] GetActionMessagesFromSequenceId(int messageSequenceId)
        {
            return _sequenceLog.GetMessagesBySequenceId(messageSequenceId).ToArray();
        }

        /// <summary>
        /// The aggregate is emptied before the base restart runs, so the restart begins from an
        /// empty state.
        /// </summary>
        public override void StartRebootstrapping()
        {
            Clear();
            base.StartRebootstrapping();
        }

        /// <summary>
        /// Returns State to NotStarted, so team setup calls stop emitting messages until pregame
        /// starts again, and nulls the setup message, so IsMessageReady stays false until
        /// CreateSetup runs. Shooting sides, clock state, flag count and LiveStreamStatus keep
        /// their values.
        /// </summary>
        public void Clear()
        {
            _setupMessage = null;
            _officialsMessage = null;
            _teamsMessage = null;
            _currentPeriod = null;
            _gameActionMessages.Clear();
            _sequenceLog.Clear();
            _scorer1.Reset();
            _scorer2.Reset();
            State = MatchStateDto.NotStarted;
            _team1JumpBallPlayerId = null;
            _team2JumpBallPlayerId = null;
            _isMatchInterrupted = false;
            _gameInfo = null;
            _matchStartTimeUtc = null;
        }

        /// <summary>
        /// Always replaces the setup with a default one; a null gameRules leaves those defaults in
        /// place. When gameRules is given, _gameInfo must already be set, because conference, venue
        /// and court type are read from it.
        /// </summary>
        public void CreateSetup(GameRulesInfoDto gameRules)
        {
            _setupMessage = SetupMessage.ConstructDefault();
            if (gameRules == null)
            {
                return;
            }

            _setupMessage.FoulsPersonal = gameRules.NumberOfAllowedPersonalFouls;
            _setupMessage.FoulsBeforeBonus = gameRules.NumberOfTeamFoulsBeforeBonus;
            _setupMessage.FoulsTechnical = gameRules.NumberOfAllowedTechnicalFouls;
            _setupMessage.Periods.Number = gameRules.NumberOfPeriods;
            // Only the Minutes component of each TimeSpan is copied, so a 10-minute period gives
            // 10.
            _setupMessage.Periods.LengthInMinutes = gameRules.PeriodLength.Minutes;
            _setupMessage.Periods.OvertimeLengthInMinutes = gameRules.OverTimePeriodLength.Minutes;
            _setupMessage.Periods.PeriodBreakLengthInMinutes = gameRules.BreakPeriodLength.Minutes;
            _setupMessage.Periods.HalfTimeBreakLengthInMinutes = gameRules.BreakHalfLength.Minutes;
            // Only the Seconds component is copied, so a 24-second shot clock gives 24.
            _setupMessage.ShotClockLengthInSeconds = gameRules.ShotClockLength.Seconds;
            _setupMessage.CustomEfficiencyFormula = gameRules.EfficiencyFormula;
            _setupMessage.Timeouts.ExtraTime = gameRules.MaxTimeoutsCountOvertime;
            _setupMessage.Timeouts.Style = ModelTranslator.Translate(gameRules.TimeoutCountingStyle);
            _setupMessage.Timeouts.Period1 = gameRules.MaxTimeoutsCountPeriod1;
            _setupMessage.Timeouts.Period2 = gameRules.MaxTimeoutsCountPeriod2;
            _setupMessage.Timeouts.Period3 = gameRules.MaxTimeoutsCountPeriod3;
            _setupMessage.Timeouts.Period4 = gameRules.MaxTimeoutsCountPeriod4;
            _setupMessage.Timeouts.Half1 = gameRules.MaxTimeoutsCountHalf1;
            _setupMessage.Timeouts.Half2 = gameRules.MaxTimeoutsCountHalf2;
            _setupMessage.InConference = ModelTranslator.Translate(_gameInfo.IsConferenceGame);
            _setupMessage.AtNeutralVenue = ModelTranslator.Translate(_gameInfo.IsNeutralVenue);
            _setupMessage.CourtType = ModelTranslator.Translate(_gameInfo.CourtType);
        }

        /// <summary>
        /// Replaces the team's records and detail outright, and a missing StatsEngineId becomes a
        /// TeamId of -1.
        /// </summary>
        public IdMessageBase[] SetupTeamDetails(TeamIdDto teamNo, TeamGeneralInfoDtoV2 teamInfo)
        {
            var team = GetTeam(teamNo);
            team.CompetitionStatistics = new TeamRecord
            {
                Wins = teamInfo.CompetitionWins,
                Losses = teamInfo.CompetitionLosses
            };
            team.ConferenceStatistics = new TeamRecord
            {
                Wins = teamInfo.ConferenceWins,
                Losses = teamInfo.ConferenceLosses
            };
            team.Detail = new Detail
            {
                TeamId = (int)(teamInfo.Id.StatsEngineId ?? -1L),
                TeamCode = teamInfo.LongCode,
                TeamName = teamInfo.Name,
                TeamNickname = teamInfo.ShortName,
                IsExhibition = teamInfo.IsExhibitionGame,
                IsHomeCompetitor = ModelTranslator.IsHomeCompetitor(teamInfo.TeamAdvantage)
            };

            // Before the match starts, the change is stored but no message is emitted.
            if (State == MatchStateDto.NotStarted)
            {
                return _noMessages;
            }

            return Wrap(new IdMessageBase[] { AddSequenceMessage(_teamsMessage.Clone()) });
        }

        public IdMessageBase[] SetupTeamPlayers(TeamIdDto teamId, PlayerInfoDtoV2[] players)
        {
            var team = GetTeam(teamId);
            // Existing players are indexed by LiveStatsId, so the call merges into the roster:
            // players absent from the incoming array stay on it.
            var playersById = team.Players?.ToDictionary(p => p.LiveStatsId) ?? new Dictionary<long, Player>();

            foreach (var playerInfo in players)
            {
                // Null entries in the incoming array are skipped.
                if (playerInfo == null)
                {
                    continue;
                }

                // An inactive player is dropped from the roster; removing an id that is not there
                // does nothing.
                if (!playerInfo.IsActive)
                {
                    playersById.Remove(playerInfo.Id.LiveStatsId);
                    continue;
                }

                // Unknown ids get a new Player, and known ones are updated in place, so a repeated
                // id in the input ends with the values of its last entry.
                if (!playersById.TryGetValue(playerInfo.Id.LiveStatsId, out var player))
                {
                    player = new Player();
                    playersById.Add(playerInfo.Id.LiveStatsId, player);
                }

                player.LiveStatsId = playerInfo.Id.LiveStatsId;
                player.PlayerId = playerInfo.Pno;
                player.PersonId = (int?)playerInfo.Id.StatsEngineId;
                player.IsCaptain = playerInfo.IsCaptain;
                player.FirstName = playerInfo.Name;
                player.FamilyName = playerInfo.Surname;
                player.ShirtNumber = (ShirtNumber)playerInfo.ShirtNumber;
                player.PlayingPosition = playerInfo.Position;
                // A height that cannot be converted becomes 0 centimetres.
                player.Height = (int)UnitsConverter.GetHeightInCentimeters(playerInfo.Height).GetValueOrDefault();
                player.SportClass = playerInfo.SportClass?.ToString(CultureInfo.InvariantCulture);
                player.SetPlayerEnrollmentYear(ModelTranslator.Translate(playerInfo.Year));
            }

            // The roster is rebuilt ordered by shirt number.
            team.Players = playersById.Values.OrderBy(p => p.ShirtNumber).ToArray();

            if (State != MatchStateDto.NotStarted)
            {
                return Wrap(new IdMessageBase[] { AddSequenceMessage(_teamsMessage.Clone()) });
            }

            return _noMessages;
        }

        /// <summary>
        /// Returns -1 when no player on the team has this LiveStatsId.
        /// </summary>
        public int GetPlayerPno(int teamNumber, long liveStatsId)
        {
            return GetTeam(teamNumber).Players.FirstOrDefault(x => x.LiveStatsId == liveStatsId)?.PlayerId ?? -1;
        }

        /// <summary>
        /// Returns null for a null id and also when no player matches, so callers cannot tell the
        /// two cases apart.
        /// </summary>
        public int? GetPlayerPno(int teamNumber, long? liveStatsId)
        {
            if (!liveStatsId.HasValue)
            {
                return null;
            }

            return GetTeam(teamNumber).Players.FirstOrDefault(x => x.LiveStatsId == liveStatsId)?.PlayerId;
        }

        public int GetPlayerPno(TeamIdDto teamId, long liveStatsId)
        {
            return GetTeam(teamId).Players.FirstOrDefault(x => x.LiveStatsId == liveStatsId)?.PlayerId ?? -1;
        }

        public IdMessageBase[] SetupTeamCoaches(TeamIdDto teamNo, TeamMemberInfoDtoV2[] members)
        {
            var team = GetTeam(teamNo);
            // Deleted members are ignored, and the roles are filled in input order: the first
            // coach, then the first and second assistant coaches. A missing role is still passed
            // to Translate as null.
            var activeMembers = members.Where(m => !m.IsDeleted).ToArray();

            var coach = activeMembers.FirstOrDefault(x => x.Type == TeamMemberTypeDto.Coach);
            team.Coach = ModelTranslator.Translate(coach);

            var assistantCoach1 = activeMembers.FirstOrDefault(x => x.Type == TeamMemberTypeDto.AssistantCoach);
            team.AssistCoach1 = ModelTranslator.Translate(assistantCoach1);

            var assistantCoach2 = activeMembers.Where(x => x.Type == TeamMemberTypeDto.AssistantCoach).Skip(1).FirstOrDefault();
            team.AssistCoach2 = ModelTranslator.Translate(assistantCoach2);

            if (State != MatchStateDto.NotStarted)
            {
                return Wrap(new IdMessageBase[] { AddSequenceMessage(_teamsMessage.Clone()) });
            }

            return _noMessages;
        }

        /// <summary>
        /// Creates the officials message if needed and replaces the whole statistician list, so
        /// statisticians left out of the call are removed.
        /// </summary>
        public IdMessageBase[] SetupStatisticians(StatisticianInfoDto[] statisticians)
        {
            if (_officialsMessage == null)
            {
                _officialsMessage = new OfficialsMessage();
            }

            _officialsMessage.Statisticians = statisticians
                .Select(s => new Statistician
                {
                    StatisticianId = s.Id,
                    FirstName = s.Name,
                    FamilyName = s.Surname,
                    StatisticianType = ModelTranslator.Translate(s.Role)
                })
                .ToList();

            return Wrap(new IdMessageBase[] { AddSequenceMessage(_officialsMessage.Clone()) });
        }

        /// <summary>
        /// On an existing message the judging crew is cleared first, so officials left out of this
        /// call do not linger. Deleted officials are skipped.
        /// </summary>
        public IdMessageBase[] SetupOfficials(OfficialInfoDtoV2[] officials)
        {
            if (_officialsMessage == null)
            {
                _officialsMessage = new OfficialsMessage();
            }
            else
            {
                _officialsMessage.ClearJudgingCrew();
            }

            var activeOfficials = officials.Where(o => !o.IsDeleted);
            bool isReferee2Assigned = false;

            foreach (var official in activeOfficials)
            {
                var person = new PersonInfo
                {
                    FirstName = official.Name,
                    FamilyName = official.Surname,
                    PersonId = (int?)official.Id.StatsEngineId,
                    ExternalId = official.Id.StatsEngineExternalId
                };

                // Later officials of a type overwrite earlier ones. Umpires fill Referee2 first
                // and then keep overwriting Referee3; with umpires A, B and C, Referee2 is A and
                // Referee3 is C.
                if (official.OfficialType == OfficialTypeDto.Referee)
                {
                    _officialsMessage.Referee1 = person;
                }

                if (official.OfficialType == OfficialTypeDto.Commissioner)
                {
                    _officialsMessage.Commissioner = person;
                }

                if (official.OfficialType == OfficialTypeDto.TechnicalDelegate)
                {
                    _officialsMessage.TechnicalDelegate = person;
                }

                if (official.OfficialType == OfficialTypeDto.Umpire)
                {
                    if (!isReferee2Assigned)
                    {
                        _officialsMessage.Referee2 = person;
                        isReferee2Assigned = true;
                    }
                    else
                    {
                        _officialsMessage.Referee3 = person;
                    }
                }
            }

            return Wrap(new IdMessageBase[] { AddSequenceMessage(_officialsMessage.Clone()) });
        }

        /// <summary>
        /// Emits the setup, teams and officials messages in that order, each as a Clone rather than
        /// the field itself.
        /// </summary>
        public IdMessageBase[] StartPregame()
        {
            State = MatchStateDto.PreGame;
            return Wrap(new IdMessageBase[]
            {
                AddSequenceMessage(_setupMessage.Clone()),
                AddSequenceMessage(_teamsMessage.Clone()),
                AddSequenceMessage(_officialsMessage.Clone())
            });
        }

        /// <summary>
        /// The delay length goes into Value as text, for example 15 becomes "15". A reason
        /// qualifier is added only when the reason is specified. No state check is made here.
        /// </summary>
        public IdMessageBase[] DelayGame(DateTime timeStampUtc, int delayMinutes, MatchStartDelayReasonDto reason)
        {
            var actionMessage = CreateActionMessage(GetPeriodStartTime(timeStampUtc), ActionType.Status, ActionSubtype.Delayed, TeamIdDto.Unspecified, true);
            actionMessage.Value = delayMinutes.ToString();
            if (reason != MatchStartDelayReasonDto.Unspecified)
            {
                actionMessage.AddQualifier(reason.ToDwhQualifier());
            }

            return Wrap(new IdMessageBase[] { AddActionMessage(actionMessage, timeStampUtc, null, false) });
        }

        /// <summary>
        /// Outside PreGame the call emits nothing. In PreGame it records a Ready status action.
        /// </summary>
        public IdMessageBase[] CancelMatchDelay(DateTime timeStampUtc)
        {
            if (State != MatchStateDto.PreGame)
            {
                return _noMessages;
            }

            var actionMessage = CreateActionMessage(GetPeriodStartTime(timeStampUtc), ActionType.Status, ActionSubtype.Ready, TeamIdDto.Unspecified, true);
            return Wrap(new IdMessageBase[] { AddActionMessage(actionMessage, timeStampUtc, null, false) });
        }

        public void SetLicenseOptions(LicenseOptionsSetEventDto @event)
        {
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Only team 1 maps to _scorer1; any other number, such as 2 or 0, maps to _scorer2.
        /// </summary>
        private Scorer GetTeamScorer(int teamId) => teamId != 1 ? _scorer2 : _scorer1;

        /// <summary>
        /// Only players have a Pno. Any other role, or a null role, gives null without a roster
        /// lookup.
        /// </summary>
        private int? GetPersonPno(int teamNumber, long? personId, PersonRoleDto? personRole)
        {
            if (personRole != PersonRoleDto.Player)
            {
                return null;
            }

            return GetPlayerPno(teamNumber, personId);
        }

        /// <summary>
        /// True only when exactly two teams are complete; a null teams message or a null Teams list
        /// makes the count null, which is not equal to 2.
        /// </summary>
        private bool IsTeamsSetupCompleted() => _teamsMessage?.Teams?.Count(IsTeamSetupCompleted) == 2;
        private static bool IsTeamSetupCompleted(Team team) => team.Detail != null && team.Players != null;

        #endregion Private Methods
    }
}
