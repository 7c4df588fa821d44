/*
 * Keeps the live state of one basketball match: two teams with rosters and scoreboards, the game
 * clock and period, rules, fouls, and an ordered log of action containers. Each incoming command
 * becomes model changes plus notifications through the Events sink. Game actions are indexed by id
 * in an action collection. GameActionsLog holds the containers that group them, such as a shot
 * with its assist, block and rebound, or a foul with its foul-on and turnover, and scores are
 * rebuilt from that log. Edits capture a container's period time first so a reorder can be
 * requested afterwards. Rebootstrapping clears everything and blocks WaitUntilBootsrapCompleted
 * until FinishRebootstrapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Assist;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Block;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Rebound;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Steal;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Utils.Extensions;
using InNotInExtensions = QuadeTra.LiveStats.Core.InNotInExtensions;
using ActionCollection=QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionCollection;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    /// <summary>
    /// FixtureId and IsRebootstrapping, used below, come from AggregatedValueBase.
    /// </summary>
    public class MatchValue : AggregatedValueBase
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<MatchValue>();

        /// <summary>
        /// Index of every game action by id; GetAction, TryGetAction and RemoveAction go through
        /// it, and each action points back to the container it sits in.
        /// </summary>
        private readonly ActionCollection actions;
        /// <summary>
        /// Ordered log of containers. Its container events are forwarded to Events in the
        /// constructor, and scores, shot markers, free-throw lookups and reordering all read it.
        /// </summary>
        private readonly GameActionsLog actionsLog;
        private readonly GameMessagesManager gameMessagesManager;

        /// <summary>
        /// Signaled while the state is usable. Clear resets it and FinishRebootstrapping sets it
        /// again, so WaitUntilBootsrapCompleted blocks callers for the whole rebootstrap.
        /// </summary>
        private readonly ManualResetEvent bootstrapEvent;
        private Team team1;
        private Team team2;
        private GameTimeViewModel gameTime;
        private GameRulesInfoDto gameRules;
        private MatchStateDto matchState;
        private FoulTracker foulTracker;
        private LicenseOptionsDto licenseOptions;

        /// <summary>
        /// Period-time bound in milliseconds for letting a shot stand without a rebound; compared
        /// with &lt; in AllowNoReboundOnLastShotInPeriod and with &lt;= and &gt; in
        /// RecalculateNoReboundAllowed.
        /// </summary>
        private const int AllowNoReboundPeriodTimeLimitInMiliseconds = 5000;

        /// <summary>
        /// The last made field goal that may still be followed by an and-one foul; null when no
        /// such situation is open, and sent to clients on every change.
        /// </summary>
        private AndOneSituationModel andOneSituationModel;
        private DateTime matchScheduledDate;
        private int matchNumber;
        private string leagueMatchId;
        internal string DwhMatchId { get; private set; }
        internal string LeagueAbbreviation { get; private set; }
        internal int SpectatorsCount { get; private set; }

        public IMatchValueEvents Events { get; set; }

        public MatchValue()
        {
            // Created signaled, so a wait before any rebootstrap returns at once.
            bootstrapEvent = new ManualResetEvent(true);
            actions = new ActionCollection();
            actionsLog = new GameActionsLog();
            gameMessagesManager = new GameMessagesManager();

            // Changes the log makes to containers are forwarded from here. The lambdas read Events
            // when they run, so a sink assigned after construction still receives them.
            actionsLog.ContainerUpdated += (sender, args) => RaiseContainerUpdated(args.Container);
            actionsLog.ContainerRemoved += (sender, args) => Events?.RaiseActionRemoved(args.Container);
            actionsLog.ContainerInserted += (sender, args) => Events?.RaiseActionInserted(args.Container, args.Position);

            // Reset builds the teams, game time and foul tracker, so these exist before any
            // command arrives.
            Reset();
        }

        private void Reset()
        {
            // Teams are created first because the FoulTracker below is bound to these new
            // instances and would otherwise track the old ones.
            Team.CreateTeams(out team1, out team2);
            gameTime = new GameTimeViewModel();
            matchState = MatchStateDto.NotStarted;
            foulTracker = new FoulTracker(team1, team2);
            // Score status returns to Reliable, and fast-break tracking and the remembered
            // possession are dropped so a new match starts with no carried-over state.
            scoreStatus = ScoreStatusDto.Reliable;

            fastBreakTeamId = null;
            fastBreakStart = null;
            lastBallPossession = TeamIdDto.Unspecified;
        }

        public void Clear()
        {
            // Unsignaling here makes WaitUntilBootsrapCompleted block until FinishRebootstrapping
            // sets the handle again.
            bootstrapEvent.Reset();
            actions.Clear();
            actionsLog.Clear();
            gameRules = null;
            gameMessagesManager.SetMatchOnTime(null);
            licenseOptions = null;
            andOneSituationModel = null;
            // MinValue equals what SetGeneralGameInfo stores for a null ScheduledOn (default
            // DateTime), so a later call without a date is seen as unchanged.
            matchScheduledDate = DateTime.MinValue;
            matchNumber = 0;
            leagueMatchId = null;
            LeagueAbbreviation = null;
            SpectatorsCount = 0;
            DwhMatchId = null;
            Reset();
        }

        private Team GetTeam(TeamIdDto teamId)
        {
            // Unspecified maps to null, so UpdateTeamInfo, SetPlayers and GetPlayer check for it
            // before using the result; a value outside the enum throws.
            switch (teamId)
            {
                case TeamIdDto.Unspecified:
                    return null;
                case TeamIdDto.Team1:
                    return team1;
                case TeamIdDto.Team2:
                    return team2;
                default:
                    throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
            }
        }

        private void RaiseContainerUpdated(ActionContainerViewModel container)
        {
            Events?.RaiseActionUpdated(container);
        }

        private void RaiseScoreBoardsChanged()
        {
            // Scoreboard changes stay silent while the match is NotStarted; the stored values
            // still change and appear in ConstructViewModel.
            if (matchState != MatchStateDto.NotStarted)
            {
                Events?.RaiseScoreBoardsChanged(team1.Scoreboard, team2.Scoreboard);
            }
        }

        /// <summary>
        /// Splits each roster by membership in the on-court id set that the aggregator computes for
        /// this fixture as of the given action, not by the players' live IsOnCourt flags. Each
        /// player goes through MakeCopy with true for the court and false for the bench.
        /// </summary>
        internal PlayerPlacementViewModel GetPlayerPlacements(int gameActionId, PlayersOnCourtCalculator.PlayersOnCourtReadModelAggregator playerOnCourtAggregator)
        {
            var playerOnCourtIds = playerOnCourtAggregator.GetPlayersOnCourt(FixtureId, gameActionId);
            return new PlayerPlacementViewModel
            {
                Team1PlayersOnCourt = team1.Players
                    .Where(p => playerOnCourtIds[TeamIdDto.Team1].Contains(p.Id))
                    .Select(p => p.MakeCopy(true))
                    .ToArray(),
                Team1PlayersOnBench = team1.Players
                    .Where(p => !playerOnCourtIds[TeamIdDto.Team1].Contains(p.Id))
                    .Select(p => p.MakeCopy(false))
                    .ToArray(),
                Team2PlayersOnCourt = team2.Players
                    .Where(p => playerOnCourtIds[TeamIdDto.Team2].Contains(p.Id))
                    .Select(p => p.MakeCopy(true))
                    .ToArray(),
                Team2PlayersOnBench = team2.Players
                    .Where(p => !playerOnCourtIds[TeamIdDto.Team2].Contains(p.Id))
                    .Select(p => p.MakeCopy(false))
                    .ToArray()
            };
        }

        public FreeThrowSuggestionModel GetFreeThrowSuggestions(int foulId)
        {
            var foul = actions.GetAction<FoulViewModel>(foulId);
            // The fast break is judged for the fouled team, the opponent of the fouling team, at
            // the foul's period time. The foul id must name a registered foul.
            var isFastBreak = IsFastBreak(TimeSpan.FromMilliseconds(foul.InGameTime.PeriodTimeInMilliseconds), foul.TeamId.Opponent());
            return new FreeThrowSuggestionModel(GetFreeThrowCount(foul), isFastBreak);
        }

        private int GetFreeThrowCount(FoulViewModel foul)
        {
            // A team is in the bonus only when its fouls exceed the rule value: with
            // NumberOfTeamFoulsBeforeBonus 4, five fouls give true and four give false. gameRules
            // must already be set by UpdateGameRules.
            var isTeamFoul = GetTeam(foul.TeamId).Scoreboard.TotalTeamFoulsCount > gameRules.NumberOfTeamFoulsBeforeBonus;
            if (foul.Subtype.In(
                FoulSubtype.Shooting, FoulSubtype.UnsportsmanlikeShooting, FoulSubtype.DisqualifyingShooting))
            {
                // A made shot by the fouled team in the container before this foul makes it an
                // and-one, which suggests a single free throw before the location is even looked
                // at.
                var prevShot = actionsLog.FindPreviousContainer<ShotContainerViewModel>(foul.Container.Id)?.Shot;
                if (prevShot != null && prevShot.TeamId == foul.TeamId.Opponent() && prevShot.Succeeded)
                {
                    return 1;
                }
                // Without a foul location the shot value is unknown, so 0 is suggested; a
                // three-point location gives 3 and any other location 2.
                if (foul.FieldLocation == null)
                {
                    return 0;
                }
                if (foul.FieldLocation.ScoringPoints != ScoringPointsDto.Three)
                {
                    return 2;
                }
                return 3;
            }
            if (foul.Subtype == FoulSubtype.Unsportsmanlike)
            {
                return 2;
            }
            if (foul.Subtype == FoulSubtype.Disqualifying)
            {
                return 2;
            }
            if (foul.Subtype == FoulSubtype.NonShooting)
            {
                // Below the bonus a non-shooting foul suggests -1, the same value returned for
                // offensive and unlisted subtypes.
                return isTeamFoul ? 2 : -1;
            }
            if (foul.Subtype.In(FoulSubtype.Technical, FoulSubtype.CoachTechnical, FoulSubtype.BenchTechnical))
            {
                return 1;
            }
            if (foul.Subtype == FoulSubtype.Offensive)
            {
                return -1;
            }
            if (foul.Subtype == FoulSubtype.CoachDisqualifying)
            {
                return 2;
            }
            return -1;
        }

        /// <summary>
        /// Applies one change to a team's scoreboard through the delegate and raises a single
        /// scoreboard event; Unspecified is ignored.
        /// </summary>
        public void UpdateTeamInfo(TeamIdDto teamId, Action<TeamScoreboardViewModel> updater)
        {
            if (teamId == TeamIdDto.Unspecified)
            {
                return;
            }
            updater(GetTeam(teamId).Scoreboard);
            RaiseScoreBoardsChanged();
        }

        /// <summary>
        /// Copies the bonus threshold onto both scoreboards and the personal-foul limit onto the
        /// foul tracker; rules must not be null because its fields are read at once.
        /// </summary>
        public void UpdateGameRules(GameRulesInfoDto rules)
        {
            gameRules = rules;
            team1.Scoreboard.TeamFoulsCountBeforeBonus = gameRules.NumberOfTeamFoulsBeforeBonus;
            team2.Scoreboard.TeamFoulsCountBeforeBonus = gameRules.NumberOfTeamFoulsBeforeBonus;
            foulTracker.NumberOfAllowedPersonalFouls = gameRules.NumberOfAllowedPersonalFouls;
            RaiseScoreBoardsChanged();
        }

        public void SetPlayers(TeamIdDto teamId, PlayerInfoDto[] players)
        {
            if (teamId == TeamIdDto.Unspecified)
            {
                return;
            }

            var team = GetTeam(teamId);
            

            // Before the match starts the roster is rebuilt from the active players in the list,
            // and no event is raised.
            if (matchState == MatchStateDto.NotStarted)
            {
                if (team.Players.Any())
                {
                    team.Players.Clear();
                }

                players.Where(p => p.IsActive).ForEach(p => team.Players.Add(new PlayerViewModel(teamId, p)));
                return;
            }

            // Once the match is under way the list is merged instead: unknown active players are
            // added, known inactive ones removed, and known ones whose name, surname or shirt
            // number differ are refreshed. Players absent from the list are left on the roster.
            // Example: an inactive record for a player never on the roster changes nothing.
            var updatedPlayers = new List<PlayerViewModel>();
            bool playersChanged = false;

            foreach (var player in players)
            {
                var teamPlayer = team.Players.FirstOrDefault(p => p.Id == player.PlayerId);
                if (teamPlayer == null)
                {
                    if (player.IsActive)
                    {
                        team.Players.Add(new PlayerViewModel(teamId, player));
                        playersChanged = true;
                    }
                }
                else if (!player.IsActive)
                {
                    team.Players.Remove(teamPlayer);
                    playersChanged = true;
                }
                else if (player.Name != teamPlayer.Name 
                    || player.Surname != teamPlayer.Surname
                    || player.ShirtNumber != teamPlayer.ShirtNumber)
                {
                    // International names are copied along with the others, but a change to them
                    // alone does not trigger this branch.
                    teamPlayer.Name = player.Name;
                    teamPlayer.Surname = player.Surname;
                    teamPlayer.InternationalName = player.InternationalName;
                    teamPlayer.InternationalSurname = player.InternationalSurname;
                    teamPlayer.ShirtNumber = player.ShirtNumber;
                    updatedPlayers.Add(teamPlayer);
                    playersChanged = true;
                }
            }
            // Only edits to existing players trigger a sort; additions and removals do not.
            if (updatedPlayers.Any())
            {
                team.SortPlayers();
            }

            // Containers referring to the edited players are refreshed in the log; their update
            // events and the roster event are raised only when something changed and a sink is
            // attached.
            var updatedContainers = actions.UpdatePlayerDetails(teamId, updatedPlayers);
            if (Events != null && playersChanged)
            {
                Events.RaisePlayersUpdated(teamId, team.Players.ToArray());
                updatedContainers.ForEach(Events.RaiseActionUpdated);
            }
        }

        public void SetupPeriod(PeriodInfoDto periodInfo, DateTime actualTimeUtc)
        {
            var period = new PeriodViewModel(periodInfo, PeriodStatus.Pending);
            // The period must be assigned before ResetGameClock, which reads gameTime.Period to
            // pick the remaining time.
            gameTime.Period = period;
            ResetGameClock(actualTimeUtc);

            // Team fouls start again at 0 in each regulation period; in overtime they carry over.
            if (!period.IsOvertime)
            {
                team1.Scoreboard.TotalTeamFoulsCount = 0;
                team2.Scoreboard.TotalTeamFoulsCount = 0;
                RaiseScoreBoardsChanged();
            }

            // The first regulation period gets no PeriodStart container, which is why StartPeriod
            // returns early for it.
            if (!period.IsFirstRegulationPeriod)
            {
                AddContainer(new PeriodStartContainerViewModel(period, actualTimeUtc));
            }

            // Shot markers are kept per period, so clients receive an empty set for the new one.
            ResetShotMarkers();
        }

        public void StartPeriod(DateTime actualTimeUtc)
        {
            // InProgress keeps the stopped clock at the full period length; the start time is then
            // stamped on the PeriodStart container that SetupPeriod added for this period number
            // and overtime flag.
            ResetGameClock(PeriodStatus.InProgress, actualTimeUtc);
            if (gameTime.Period.IsFirstRegulationPeriod)
            {
                return;
            }

            var periodContainer = actionsLog.GetContainer<PeriodStartContainerViewModel>(
                gameTime.Period.Number, gameTime.Period.IsOvertime);
            periodContainer.StartTimeUtc = actualTimeUtc;
            RaiseContainerUpdated(periodContainer);
        }

        public void FinishCurrentPeriod(DateTime actualTimeUtc)
        {
            // Finished drops the remaining time to 0 before the PeriodEnd container is appended.
            ResetGameClock(PeriodStatus.Finished, actualTimeUtc);
            AddContainer(new PeriodEndContainerViewModel(gameTime.Period, actualTimeUtc));
        }

        public void ConfirmCurrentPeriod(DateTime actualTimeUtc)
        {
            ResetGameClock(PeriodStatus.Confirmed, actualTimeUtc);
            // Relies on the PeriodEnd container that FinishCurrentPeriod appended for the same
            // period number and overtime flag.
            var periodContainer = actionsLog.GetContainer<PeriodEndContainerViewModel>(
                gameTime.Period.Number, gameTime.Period.IsOvertime);
            periodContainer.ConfirmTimeUtc = actualTimeUtc;
            Events?.RaiseActionUpdated(periodContainer);
        }

        public void UpdateClock(ClockStateDto clockState)
        {
            // The new clock is stored first because both following steps read gameTime.GameClock.
            SetupClock(clockState);
            SetupMatchInProgressMessage();
            AllowNoReboundOnLastShotInPeriod();
        }

        private void SetupMatchInProgressMessage()
        {
            // The in-progress message is set only when the match is InGame and the clock is
            // running.
            if (matchState == MatchStateDto.InGame && gameTime.GameClock.IsRunning)
            {
                gameMessagesManager.SetMatchInProgress(Events);
            }
        }

        private void AllowNoReboundOnLastShotInPeriod()
        {
            // Applies once the clock has stopped at exactly 0 remaining. If the newest container
            // is a shot with no rebound and its period time is under 5000 ms, the shot may stand
            // without a rebound. A null GameTime makes the lifted comparison false, so such a shot
            // is left alone.
            if (!gameTime.GameClock.IsRunning && gameTime.GameClock.RemainingTimeMilliseconds == 0)
            {
                if (actionsLog.FindLastContainer() is ShotContainerViewModel shotContainer &&
                    shotContainer.Rebound == null)
                {
                    if (shotContainer.GameTime?.PeriodTimeInMilliseconds < AllowNoReboundPeriodTimeLimitInMiliseconds)
                    {
                        shotContainer.IsNoReboundAllowed = true;
                        Events?.RaiseActionUpdated(shotContainer);
                    }
                }
            }
        }

        /// <summary>
        /// Re-evaluates one shot after a turnover changes. The flag is cleared first, then set only
        /// when the shot has no rebound and the next turnover container after it is a 24-second
        /// violation by the shooting team. Example: team 1 misses and team 1 then gets a Sec24
        /// turnover, so true; a team 2 turnover leaves false. Null input does nothing.
        /// </summary>
        private void AllowNoReboundOn24SecondViolation(ShotContainerViewModel shotContainer)
        {
            if (shotContainer == null)
            {
                return;
            }

            // set default value
            shotContainer.IsNoReboundAllowed = false;

            if (shotContainer.Rebound == null)
            {
                var turnover = actionsLog
                    .FindNextContainer<TurnoverContainerViewModel>(shotContainer.Id)
                    ?.Turnover;
                shotContainer.IsNoReboundAllowed = turnover?.Subtype == TurnoverSubtype.Sec24
                                                   && turnover.TeamId == shotContainer.Shot.TeamId;
            }

            Events?.RaiseActionUpdated(shotContainer);
        }

        private void SetupClock(ClockStateDto clockState)
        {
            // The clock object is replaced rather than edited; the int cast truncates the
            // remaining time to whole milliseconds.
            gameTime.GameClock = new GameClockViewModel
            {
                IsRunning = clockState.IsRunning,
                RemainingTimeMilliseconds = (int) clockState.RemainingTime.TotalMilliseconds,
                TimeStampUtc = clockState.TimeStampUtc
            };

            Events?.RaiseClockChanged(gameTime);
        }

        internal void SetGeneralGameInfo(GeneralGameInfoDto gameInfo)
        {
            matchNumber = gameInfo.Number;
            leagueMatchId = gameInfo.ExternalId;
            DwhMatchId = gameInfo.MatchId;
            LeagueAbbreviation = gameInfo.LeagueAbbreviation;
            SetSpectatorsCount(gameInfo.SpectatorsCount);
            // A null ScheduledOn becomes default DateTime, which equals DateTime.MinValue.
            SetMatchDate(gameInfo.ScheduledOn.GetValueOrDefault());
        }

        private void SetMatchDate(DateTime scheduledDate)
        {
            // An unchanged date is ignored. A changed one is always stored, but announced only
            // outside rebootstrapping and once the match has left NotStarted.
            if (matchScheduledDate == scheduledDate){
                return;
            }
            matchScheduledDate = scheduledDate;
            if (!IsRebootstrapping && matchState != MatchStateDto.NotStarted)
            {
                Events?.RaiseMatchScheduledDateChanged(matchScheduledDate);
            }
        }

        private void SetSpectatorsCount(int spectatorsCount){
            // Same rule as SetMatchDate: store any change, announce it only outside
            // rebootstrapping after the match has left NotStarted.
            if (SpectatorsCount == spectatorsCount){
                return;
            }
            SpectatorsCount = spectatorsCount;
            if (!IsRebootstrapping && matchState != MatchStateDto.NotStarted)
            {
                Events?.RaiseMatchSpectatorsCountChanged(SpectatorsCount);
            }
        }

        /// <summary>
        /// Team that last held the ball. It survives spells where neither scoreboard is flagged, so
        /// the ball returning to that team is not treated as a change of possession.
        /// </summary>
        private TeamIdDto lastBallPossession;
        /// <summary>
        /// Reliable after Reset; changed through SetScoreStatus and included in the view model.
        /// </summary>
        private ScoreStatusDto scoreStatus;

        public void SetBallPossession(TimeSpan gameClock, TeamIdDto teamPossessingBall)
        {
            // The previous holder is read from the scoreboards before they are overwritten, and
            // kept as it was when neither was flagged. Example: team 1, then Unspecified, then
            // team 2: the value stays Team1 through the gap, so the move to team 2 starts
            // fast-break tracing.
            lastBallPossession = team1.Scoreboard.IsPossessingBall
                ? TeamIdDto.Team1
                : team2.Scoreboard.IsPossessingBall
                    ? TeamIdDto.Team2
                    : lastBallPossession;

            team1.Scoreboard.IsPossessingBall = teamPossessingBall == TeamIdDto.Team1;
            team2.Scoreboard.IsPossessingBall = teamPossessingBall == TeamIdDto.Team2;

            // Tracing starts at the given clock for the team that gained the ball; an unspecified
            // holder never starts it.
            if (teamPossessingBall != TeamIdDto.Unspecified && lastBallPossession != teamPossessingBall)
            {
                StartFastBreakTracing(gameClock, teamPossessingBall);
            }

            RaiseScoreBoardsChanged();
        }

        public void SetPossessionArrow(TeamIdDto teamPossessionArrow)
        {
            team1.Scoreboard.IsPossessionArrowSet = teamPossessionArrow == TeamIdDto.Team1;
            team2.Scoreboard.IsPossessionArrowSet = teamPossessionArrow == TeamIdDto.Team2;

            RaiseScoreBoardsChanged();
        }

        public void UpdateAvailableTimeOutsCount(int team1TimeoutsCount, int team2TimeoutsCount)
        {
            team1.Scoreboard.LeftTimeoutsCount = team1TimeoutsCount;
            team2.Scoreboard.LeftTimeoutsCount = team2TimeoutsCount;
            RaiseScoreBoardsChanged();
        }

        /// <summary>
        /// The first call creates the JumpBall container with the two players, and later calls only
        /// update it. AddJumpBall depends on this container existing. Unknown player ids give null
        /// players.
        /// </summary>
        public void UpdatePlayersSelectedForJumpBall(int team1PlayerId, int team2PlayerId)
        {
            var team1Player = GetPlayer(TeamIdDto.Team1, team1PlayerId);
            var team2Player = GetPlayer(TeamIdDto.Team2, team2PlayerId);

            var jumpBallContainer = actionsLog.FindContainer<JumpBallContainerViewModel>();
            if (jumpBallContainer != null)
            {
                jumpBallContainer.Team1Player = team1Player;
                jumpBallContainer.Team2Player = team2Player;
                RaiseContainerUpdated(jumpBallContainer);
            }
            else
            {
                AddContainer(new JumpBallContainerViewModel(team1Player, team2Player));
            }
        }

        public void UpdateStartingFive(TeamIdDto teamId, int[] startersIds)
        {
            // IsOnCourt is set for every roster player from the id list and the roster is
            // announced. The starters then go into the team's StartingFive container, which is
            // created on first use. Ids not on the roster are ignored.
            var teamPlayers = GetTeamPlayers(teamId).ToArray();
            teamPlayers.ForEach(p => p.IsOnCourt = startersIds.Contains(p.Id));
            Events?.RaisePlayersUpdated(teamId, teamPlayers);

            var startersList = teamPlayers.Where(p => p.IsOnCourt).ToArray();

            var startingFiveContainer = actionsLog.FindContainer<StartingFiveContainerViewModel>(c=>c.Team == teamId);
            if (startingFiveContainer == null)
            {
                AddContainer(new StartingFiveContainerViewModel(teamId, startersList));
            }
            else
            {
                startingFiveContainer.Starters = startersList;
                RaiseContainerUpdated(startingFiveContainer);
            }
        }

        public void EditStartingFive(TeamIdDto teamId, int[] startersIds)
        {
            // Unlike UpdateStartingFive, an existing container only gets a new starters list and
            // the players' IsOnCourt flags are left as they are. Without a container it falls back
            // to UpdateStartingFive.
            var startingFiveContainer = actionsLog.FindContainer<StartingFiveContainerViewModel>(c => c.Team == teamId);
            if (startingFiveContainer == null)
            {
                UpdateStartingFive(teamId, startersIds);
            }
            else
            {
                var startersList = GetTeamPlayers(teamId).Where(p => startersIds.Contains(p.Id)).ToArray();
                startingFiveContainer.Starters = startersList;
                RaiseContainerUpdated(startingFiveContainer);
            }
        }

        public void SetShootingDirection(LocationDto team1ShootindDirection, LocationDto team2ShootindDirection)
        {
            team1.Scoreboard.ShootingDirection = team1ShootindDirection;
            team2.Scoreboard.ShootingDirection = team2ShootindDirection;
            RaiseScoreBoardsChanged();
        }

        public void SetLicenseOptions(LicenseOptionsDto options)
        {
            licenseOptions = options;
        }

        private void RaiseAndOneSituationUpdatedModel()
        {
            Events?.RaiseAndOneModelUpdated(andOneSituationModel);
        }

        public void SetScoreStatus(ScoreStatusDto status)
        {
            scoreStatus = status;
            RaiseScoreStatusChanged();
        }

        private void RaiseScoreStatusChanged()
        {
            Events?.RaiseScoreStatusChanged(scoreStatus);
        }

        #region Field Goal

        public void AddFieldGoal(int shotId, GameActionTimeInfoDto actionTime, CourtLocationInfoDto location,
            TeamIdDto teamId, bool succeeded, bool fastBreakSuggested)
        {
            // The shot is wrapped in its own container by AddGameAction; scores are rebuilt only
            // for a made shot, and the current period's markers are always republished.
            var fieldGoal = new FieldGoalViewModel(shotId, actionTime.ToViewModel(), location.ToViewModel(), teamId, succeeded) { IsFastBreak = fastBreakSuggested };
            AddGameAction(fieldGoal);
            if (succeeded)
            {
                UpdateScoresOnScoreboard();
            }

            UpdateShotMarkers();
            gameMessagesManager.SetMatchInProgress(Events);
        }

        private void ResetShotMarkers()
        {
            RaiseShotMarkersUpdated(new ShotMarkerViewModel[0]);
        }

        private void UpdateShotMarkers()
        {
            RaiseShotMarkersUpdated(actionsLog.GetFieldGoalShotMarkers(gameTime.Period));
        }

        private void RaiseShotMarkersUpdated(ShotMarkerViewModel[] markers)
        {
            Events?.RaiseShotMarkersForCurrentPeriodUpdated(markers);
        }

        public void AllocateFieldGoal(int fieldGoalId, int playerId)
        {
            var fieldGoal = actions.GetAction<FieldGoalViewModel>(fieldGoalId);
            // A made shot opens an and-one situation for the allocated player; a miss leaves any
            // open situation as it was.
            fieldGoal.Player = GetPlayer(fieldGoal.TeamId, playerId);
            RaiseContainerUpdated(fieldGoal.Container);
            if (fieldGoal.Succeeded)
            {
                SetAndOneSituationDetails(fieldGoal.TeamId, fieldGoal.FieldLocation, playerId, fieldGoal.Id);
            }
        }

        private void SetAndOneSituationDetails(TeamIdDto fieldGoalTeamId,
            ActionPositionViewModel fieldGoalFieldLocation, int? playerId, int fieldGoalId)
        {
            var andOneSituation = new AndOneSituationModel(fieldGoalTeamId, fieldGoalFieldLocation, playerId, fieldGoalId);
            andOneSituationModel = andOneSituation;
            RaiseAndOneSituationUpdatedModel();
        }

        public void CleanAndOneSituation()
        {
            andOneSituationModel = null;
            RaiseAndOneSituationUpdatedModel();
        }

        public bool ShouldCleanAndOneSituation()
        {
            // True when a situation is open but the newest container's master action is no longer
            // its field goal, that is, other actions were logged after it.
            return andOneSituationModel != null 
                   && !(actionsLog.FindLastContainer().MasterActionId() == andOneSituationModel.FieldGoalId);
        }


        public void AssignFieldGoalShotType(int fieldGoalId, ShotTypeDto shotType, bool isFastBreak)
        {
            var fieldGoal = actions.GetAction<FieldGoalViewModel>(fieldGoalId);
            fieldGoal.IsFastBreak = isFastBreak;
            // Fast-break flag and subtype change together and reach clients through one container
            // update.
            fieldGoal.Subtype = shotType.ConvertTo<FieldGoalSubtype>();
            RaiseContainerUpdated(fieldGoal.Container);
        }

        public void InsertFieldGoal(GameActionRelativePositionDto position, int shotId,
            GameActionTimeInfoDto gameActionTime, CourtLocationInfoDto location, TeamIdDto teamId, int playerId,
            bool succeeded, ShotTypeDto shotType, bool isFastBreak)
        {
            var time = gameActionTime.ToViewModel();
            var locationViewModel = location.ToViewModel();
            var fieldGoal = new FieldGoalViewModel(shotId, time, locationViewModel, teamId, succeeded)
            {
                Player = GetPlayer(teamId, playerId),
                IsFastBreak = isFastBreak,
                Subtype = shotType.ConvertTo<FieldGoalSubtype>()
            };
            InsertGameAction(fieldGoal, position);
            if (succeeded)
            {
                UpdateScoresOnScoreboard();
            }

            // An inserted shot refreshes the markers only when it belongs to the period now on the
            // clock.
            if (gameTime.Period.IsPeriodNumber(time.Period))
            {
                UpdateShotMarkers();
            }
        }

        public void EditFieldGoal(int shotId, GameActionTimeInfoDto actionTime,
            CourtLocationInfoDto location, TeamIdDto teamId, int playerId, bool succeeded, ShotTypeDto shotType,
            bool isFastBreak)
        {
            var shot = actions.GetAction<FieldGoalViewModel>(shotId);

            // The period time is captured before the edit so RaiseContainerMoveIfNeeded can tell
            // whether the shot moved in time.
            var originalPeriodTimeMilliseconds = shot.Container.GameTime.PeriodTimeInMilliseconds;
            var shotNewLocation = location.ToViewModel();
            // Decided from the old values: the result flipped, or the new location's point value
            // differs from the stored one. Example: a made two moved to a three-point location
            // counts as a change; a missed two moved there counts only if the result also flips.
            var scoreChanged = shot.Succeeded != succeeded || shot.FieldLocation.ScoringPoints != location.Points;
            var isTeamChanged = shot.TeamId != teamId;
            var isLocationChanged = shot.FieldLocation.IsDifferentFrom(shotNewLocation);

            // All changes run inside TrackScores for the container, and the update is raised here
            // only when it returns false. Assist and block follow the shot's new time, the assist
            // on the shooting team and the block on its opponent.
            bool wasTracked = actionsLog.TrackScores((ShotContainerViewModel) shot.Container, shotContainer =>
            {
                shot.FieldLocation = shotNewLocation;
                shot.Subtype = shotType.ConvertTo<FieldGoalSubtype>();
                shot.InGameTime = actionTime.ToViewModel();
                shot.TeamId = teamId;
                shot.Player = GetPlayer(teamId, playerId);
                shot.Succeeded = succeeded;
                shot.IsFastBreak = isFastBreak;

                if (shotContainer.Assist != null)
                {
                    shotContainer.Assist.InGameTime = shot.InGameTime;
                    shotContainer.Assist.TeamId = shot.TeamId;
                }

                if (shotContainer.Block != null)
                {
                    shotContainer.Block.InGameTime = shot.InGameTime;
                    shotContainer.Block.TeamId = shot.TeamId.Opponent();
                }
            });

            if (!wasTracked)
            {
                RaiseContainerUpdated(shot.Container);
            }

            if (isTeamChanged || scoreChanged)
            {
                UpdateScoresOnScoreboard();
            }

            // Markers are republished only when location or team changed and the shot now sits in
            // the current period.
            if ((isLocationChanged || isTeamChanged) && gameTime.Period.IsPeriodNumber(shot.InGameTime.Period))
            {
                UpdateShotMarkers();
            }

            RaiseContainerMoveIfNeeded(originalPeriodTimeMilliseconds, shot.Container);
            // The edited time may have moved the shot into or out of the last five seconds, so the
            // no-rebound flags of its period are recomputed.
            RecalculateNoReboundAllowed(shot.InGameTime?.Period?.Number);
        }

        #endregion

        #region Fouls and Free Throws

        public Guid? GetLastFreeThrowContainerSetId()
        {
            // Set id of the newest free-throw container, or null when there is none.
            return actionsLog.FindLastContainer<FreeThrowContainerViewModel>()?.SetId;
        }

        public void AddFreeThrow(int freeThrowId, int? foulId, GameActionTimeInfoDto actionTime, int sequenceNumber,
            int sequenceLength, TeamIdDto teamId, int playerId, bool succeeded, bool fastBreak, Guid setId)
        {
            Guard.ArgumentNotNull(actionTime, nameof(actionTime));
            var freeThrow = AddFreeThrowAction(freeThrowId, actionTime, foulId, sequenceNumber, sequenceLength,
                teamId, playerId, succeeded, fastBreak, setId);
            // Guid.Empty counts as no set id, so the set is then found by foul id alone. With
            // foulId null the FoulId test matches any container whose FoulId is also null, because
            // two null nullables compare equal.
            var hasSetId = setId != Guid.Empty;
            var ftContainer = actionsLog.FindContainer<FreeThrowContainerViewModel>(
                c => (hasSetId && c.SetId == setId) || c.FoulId == foulId);

            FoulViewModel foul = null;
            if (foulId.HasValue)
            {
                foul = actions.GetAction<FoulViewModel>(foulId.Value);
            }

            // The first shot of a set creates and appends the container. Later shots go into the
            // existing one under TrackScores, and the update is raised here only when that returns
            // false.
            if (ftContainer == null)
            {
                ftContainer = new FreeThrowContainerViewModel(freeThrow, foul);
                AddContainer(ftContainer);
            }
            else if (!actionsLog.TrackScores(ftContainer, c => c.SetShot(freeThrow)))
            {
                RaiseContainerUpdated(ftContainer);
            }

            // If the container right after the set has exactly the foul's period and period time,
            // the set is moved behind the current last container. Example: a placeholder set
            // follows a foul, a substitution at the same clock is logged after it, then a shot
            // arrives: the set moves to the end.
            var nextContainer = actionsLog.FindNextContainer<ActionContainerViewModel>(ftContainer.Id);
            if (foul != null && nextContainer != null
                && nextContainer.GameTime.Period.Number == foul.InGameTime.Period.Number
                && nextContainer.GameTime.PeriodTime.Time == foul.InGameTime.PeriodTime.Time)
            {
                actionsLog.MoveContainer(ftContainer,
                    new RelativePosition(actionsLog.FindLastContainer().Id, RelativeOrder.After));
                RaiseContainerUpdated(ftContainer);
            }

            if (succeeded)
            {
                UpdateScoresOnScoreboard();
            }

            // Recording any free throw also marks the match as in progress.
            gameMessagesManager.SetMatchInProgress(Events);
        }

        public void InsertFreeThrow(GameActionRelativePositionDto position, int freeThrowId,
            GameActionTimeInfoDto actionTime, int? foulId, int sequenceNumber, int sequenceLength, TeamIdDto teamId,
            int playerId, bool succeeded, bool fastBreak, Guid setId)
        {
            var freeThrow = AddFreeThrowAction(freeThrowId, actionTime, foulId, sequenceNumber, sequenceLength,
                teamId, playerId, succeeded, fastBreak, setId);
            // Same matching rule as AddFreeThrow, but a new container goes to the requested
            // position, and no same-time reordering or in-progress message follows.
            var hasSetId = setId != Guid.Empty;
            var ftContainer = actionsLog.FindContainer<FreeThrowContainerViewModel>(
                c => (hasSetId && c.SetId == setId) || c.FoulId == foulId);

            if (ftContainer == null)
            {
                FoulViewModel foul = null;
                if (foulId.HasValue)
                {
                    foul = actions.GetAction<FoulViewModel>(foulId.Value);
                }

                InsertContainer(position, new FreeThrowContainerViewModel(freeThrow, foul));
            }
            else if (!actionsLog.TrackScores(ftContainer, c => c.SetShot(freeThrow)))
            {
                RaiseContainerUpdated(ftContainer);
            }

            if (succeeded)
            {
                UpdateScoresOnScoreboard();
            }
        }

        public void EditFreeThrow(int freeThrowId, GameActionTimeInfoDto actionTime, int? foulId, int sequenceLength,
            TeamIdDto teamId, int playerId, bool succeeded, bool fastBreak)
        {
            var freeThrow = actions.GetAction<FreeThrowViewModel>(freeThrowId);
            // A team change counts as a score change even when the result stays the same, because
            // the points move between teams.
            var scoreChanged = freeThrow.Succeeded != succeeded || freeThrow.TeamId != teamId;
            var originalPeriodTimeMilliseconds = freeThrow.Container.GameTime.PeriodTimeInMilliseconds;

            FoulViewModel foul = null;
            if (foulId.HasValue)
            {
                foul = actions.GetAction<FoulViewModel>(foulId.Value);
            }

            // Shot fields and the set's awarded count, fast-break flag and foul change together
            // inside TrackScores.
            bool wasTracked = actionsLog.TrackScores((FreeThrowContainerViewModel) freeThrow.Container, shotContainer =>
            {
                freeThrow.InGameTime = actionTime.ToViewModel();
                freeThrow.CausedByFoulId = foulId;
                freeThrow.Succeeded = succeeded;
                freeThrow.TeamId = teamId;
                freeThrow.Player = GetPlayer(teamId, playerId);
                freeThrow.SequenceLength = sequenceLength;
                shotContainer.AwardedShotsCount = sequenceLength;
                shotContainer.FastBreak = fastBreak;
                shotContainer.Foul = foul;
            });

            if (scoreChanged)
            {
                UpdateScoresOnScoreboard();
            }

            // When TrackScores returns true the method stops here, so this path raises no update
            // and no move request.
            if (wasTracked)
            {
                return;
            }

            RaiseContainerUpdated(freeThrow.Container);
            RaiseContainerMoveIfNeeded(originalPeriodTimeMilliseconds, freeThrow.Container);
        }

        private FreeThrowViewModel AddFreeThrowAction(int freeThrowId, GameActionTimeInfoDto actionTime, int? foulId,
            int sequenceNumber, int sequenceLength, TeamIdDto teamId, int playerId, bool succeeded, bool fastBreak,
            Guid setId)
        {
            // Shared by add and insert: resolves the player, builds the free throw and registers
            // it; the callers then place it in a free-throw container.
            Guard.ArgumentNotNull(actionTime, nameof(actionTime));
            var player = GetPlayer(teamId, playerId);
            var freeThrow = new FreeThrowViewModel(freeThrowId, foulId, actionTime.ToViewModel(), sequenceNumber,
                sequenceLength, player, succeeded, fastBreak, setId);
            AddGameAction(freeThrow);
            return freeThrow;
        }

        public void UpdateFreeThrowResult(int freeThrowId, bool succeeded)
        {
            var freeThrow = actions.GetAction<FreeThrowViewModel>(freeThrowId);
            var resultChanged = succeeded != freeThrow.Succeeded;
            // Only the result changes; scores are rebuilt only when it flipped, and the update is
            // raised here only when TrackScores returns false.
            bool wasTracked = actionsLog.TrackScores((ScoringActionContainerViewModel) freeThrow.Container, shotContainer =>
            {
                freeThrow.Succeeded = succeeded;
            });

            if (!wasTracked)
            {
                RaiseContainerUpdated(freeThrow.Container);
            }

            if (resultChanged)
            {
                UpdateScoresOnScoreboard();
            }
        }

        public void AddFoul(int foulId, GameActionTimeInfoDto actionTime, TeamIdDto teamId, FoulSubtype subtype, CourtLocationInfoDto location)
        {
            Guard.ArgumentNotNull(actionTime, nameof(actionTime));
            // A foul masters its own container, which AddGameAction creates and appends; the foul
            // tracker is told after registration.
            var foul = new FoulViewModel(foulId, actionTime.ToViewModel(), teamId, location.ToViewModel()) { Subtype = subtype };

            AddGameAction(foul);
            foulTracker.OnFoulAdded(Events, foul, gameTime);
            gameMessagesManager.SetMatchInProgress(Events);
        }

        public void AllocateFoul(int foulId, int? playerId)
        {
            var foul = actions.GetAction<FoulViewModel>(foulId);
            var player = GetPlayer(foul.TeamId, playerId);
            // The change is passed to TrackFoulCounts as a callback rather than applied directly,
            // so the tracker runs around it; the same pattern is used for type and full edits.
            foulTracker.TrackFoulCounts(Events, foul, gameTime, f =>
            {
                f.Player = player;
            });
            RaiseContainerUpdated(foul.Container);
        }

        public void AssignFoulType(int foulId, ActionSubtypeDto foulType)
        {
            var foul = actions.GetAction<FoulViewModel>(foulId);

            foulTracker.TrackFoulCounts(Events, foul, gameTime, f =>
            {
                f.Subtype = foulType.ConvertTo<FoulSubtype>();
            });
            
            RaiseContainerUpdated(foul.Container);
        }

        /// <summary>
        /// An offensive foul's turnover joins the foul's container. Its Container is set before
        /// AddGameAction, which therefore only registers it instead of wrapping it in a container
        /// of its own.
        /// </summary>
        public void RegisterOffensiveFoulTurnover(int turnoverId, int foulId)
        {
            var foulContainer = this.GetGameActionContainer<FoulContainerViewModel>(foulId);
            FoulViewModel foul = foulContainer.Foul;
            var player = GetPlayer(foul.TeamId, foul.Player?.Id);
            var turnover = new TurnoverViewModel(turnoverId, foul)
            {
                Player = player
            };

            foulContainer.Turnover = turnover;
            turnover.Container = foulContainer;

            AddGameAction(turnover);
            RaiseContainerUpdated(foulContainer);
        }

        public void AwardFoulWithFreeThrows(int foulId, int freeThrowCount, bool raisedByFreeThrowEdit)
        {
            var foul = actions.GetAction<FoulViewModel>(foulId);
            foul.AwardedFreeThrowsCount = freeThrowCount;
            RaiseContainerUpdated(foul.Container);

            // When the count comes from a free-throw edit, only the foul records it and the
            // free-throw container is left to that edit.
            if (raisedByFreeThrowEdit)
            {
                return;
            }

            var freeThrowContainer
                = actionsLog.FindContainer<FreeThrowContainerViewModel>(c => c.FoulId == foulId);
            // A positive count with no set creates an empty set for the fouled player. A zero
            // count removes a set with no first shot yet. Any other existing set just takes the
            // new count. Example: count 0 on a set whose first shot is recorded keeps the set with
            // AwardedShotsCount 0.
            if (freeThrowCount > 0 && freeThrowContainer == null)
            {
                var foulContainer = this.GetGameActionContainer<FoulContainerViewModel>(foulId);
                var newFreeThrowContainer = new FreeThrowContainerViewModel(foul, foulContainer.FoulOn?.Player?.Id);
                AddContainer(newFreeThrowContainer);
            }
            else if (freeThrowCount == 0 && freeThrowContainer != null && freeThrowContainer.Shot1 == null)
            {
                actionsLog.RemoveContainer(freeThrowContainer, true);
            }
            else if (freeThrowContainer != null)
            {
                freeThrowContainer.AwardedShotsCount = freeThrowCount;
                RaiseContainerUpdated(freeThrowContainer);
            }
        }

        public void InsertFoul(GameActionRelativePositionDto position, int foulId,
            GameActionTimeInfoDto actionTime, CourtLocationInfoDto location, TeamIdDto teamId, int? playerId,
            ActionSubtypeDto foulType, int freeThrowCount)
        {
            var foul = new FoulViewModel(foulId, actionTime.ToViewModel(), teamId, location.ToViewModel())
            {
                Player = GetPlayer(teamId, playerId),
                Subtype = foulType.ConvertTo<FoulSubtype>(),
                AwardedFreeThrowsCount = freeThrowCount
            };
            // Player, type and count are set at construction, so the tracker is only told of the
            // addition.
            InsertGameAction(foul, position);
            foulTracker.OnFoulAdded(Events, foul, gameTime);
        }

        public void EditFoul(int foulId, GameActionTimeInfoDto actionTime, CourtLocationInfoDto location,
            TeamIdDto teamId, int? playerId, ActionSubtypeDto foulType, int freeThrowCount)
        {
            var foul = actions.GetAction<FoulViewModel>(foulId);
            var originalPeriodTimeMilliseconds = foul.Container.GameTime.PeriodTimeInMilliseconds;
            // Every foul field changes inside TrackFoulCounts so the tracker sees the whole edit
            // as one change.
            foulTracker.TrackFoulCounts(Events, foul, gameTime, f =>
            {
                f.InGameTime = actionTime.ToViewModel();
                f.FieldLocation = location.ToViewModel();
                f.TeamId = teamId;
                f.Player = GetPlayer(teamId, playerId);
                f.Subtype = foulType.ConvertTo<FoulSubtype>();
                f.AwardedFreeThrowsCount = freeThrowCount;
            });

            // A turnover sharing the container follows the foul's player, team and time; a foul-on
            // follows its time on the opposite team.
            var foulContainer = foul.Container as FoulContainerViewModel;
            if (foulContainer?.Turnover != null)
            {
                foulContainer.Turnover.Player = foul.Player;
                foulContainer.Turnover.TeamId = foul.TeamId;
                foulContainer.Turnover.InGameTime = foul.InGameTime;
            }

            if (foulContainer?.FoulOn != null)
            {
                foulContainer.FoulOn.TeamId = foul.TeamId.Opponent();
                foulContainer.FoulOn.InGameTime = foul.InGameTime;
            }

            RaiseContainerUpdated(foul.Container);
            RaiseContainerMoveIfNeeded(originalPeriodTimeMilliseconds, foul.Container);

            // A set tied to this foul takes the edited foul reference and gets its own update.
            var ftContainer
                = actionsLog.FindContainer<FreeThrowContainerViewModel>(c => c.FoulId == foulId);
            if (ftContainer == null)
            {
                return;
            }

            ftContainer.Foul = foul;
            RaiseContainerUpdated(ftContainer);
        }

        public FreeThrowDetailsSuggestionModel GetDetailedFreeThrowSuggestions(int foulId)
        {
            // Returns null when the foul has no container, its subtype is not followed by free
            // throws, or a set for it already exists.
            var container = actionsLog.FindContainer<FoulContainerViewModel>(fc => fc.Foul.Id == foulId);
            if (container == null)
            {
                return null;
            }

            if (container.Foul.Subtype.NotIn(FoulSubtypesFollowedByFreeThrow))
            {
                return null;
            }

            if (actionsLog.FindContainer<FreeThrowContainerViewModel>(ftc => ftc.FoulId == foulId) != null)
            {
                return null;
            }

            var playerId = container.FoulOn?.Player?.Id;
            var ftSuggestion = GetFreeThrowSuggestions(container.Foul.Id);
            // Suggests the fouled team, fouled player, count and fast-break flag; Insert is true
            // when the foul's container is no longer the last one in the log.
            return new FreeThrowDetailsSuggestionModel
            {
                TeamId = container.Foul.TeamId.Opponent(),
                FoulId = container.Foul.Id,
                FreeThrowCount = ftSuggestion.FreeThrowCount,
                PlayerId = playerId,
                IsFastBreak = ftSuggestion.IsFastBreak,
                Insert = container != actionsLog.FindLastContainer()
            };
        }

        public void AddFoulOn(int foulOnId, int foulId, int playerId)
        {
            var foulContainer = this.GetGameActionContainer<FoulContainerViewModel>(foulId);
            // The fouled player is looked up on the fouling team's opponent; a set already created
            // for this foul then takes that player id.
            var player = GetPlayer(foulContainer.Foul.TeamId.Opponent(), playerId);
            foulContainer.FoulOn = new FoulOnViewModel(foulOnId, foulContainer.Foul, player);

            AddGameAction(foulContainer.FoulOn);
            RaiseContainerUpdated(foulContainer);
            SetFoulOnFreeThrowContainer(foulId, playerId);
        }

        public void EditFoulOn(int foulOnId, int playerId)
        {
            var foulOn = actions.GetAction<FoulOnViewModel>(foulOnId);
            var container = (FoulContainerViewModel) foulOn.Container;
            // Team and common attributes are copied again from the foul with the team flipped, so
            // the player lookup uses the current opponent even after the foul's team was edited.
            foulOn.CopyCommonAttributes(container.Foul, isTeamOpposite: true);
            foulOn.Player = GetPlayer(foulOn.TeamId, playerId);
            RaiseContainerUpdated(foulOn.Container);
            if (container != null)
            {
                SetFoulOnFreeThrowContainer(container.Foul.Id, playerId);
            }
        }
        
        /// <summary>
        /// The player id is set and an update is raised for the free-throw container, since the
        /// caller's earlier container update does not cover it.
        /// </summary>
        private void SetFoulOnFreeThrowContainer(int foulId, int playerId)
        {
            var ftContainer = actionsLog.FindContainer<FreeThrowContainerViewModel>(c => c.FoulId == foulId);
            if (ftContainer == null)
            {
                return;
            }

            ftContainer.FoulOnPlayerId = playerId;
            RaiseContainerUpdated(ftContainer);
        }

        #endregion

        #region Turnovers

        public void AddTurnover(int turnoverId, GameActionTimeInfoDto actionTime,CourtLocationInfoDto location,
            TeamIdDto teamId)
        {
            // Turnovers start without player or type; AllocateTurnover and AssignTurnoverType fill
            // these in later.
            var action = new TurnoverViewModel(turnoverId, actionTime.ToViewModel(), location.ToViewModel(), teamId);
            AddGameAction(action);
            gameMessagesManager.SetMatchInProgress(Events);
        }

        public void AllocateTurnover(int turnoverId, int? playerId)
        {
            var turnover = actions.GetAction<TurnoverViewModel>(turnoverId);
            turnover.Player = GetPlayer(turnover.TeamId, playerId);
            RaiseContainerUpdated(turnover.Container);
        }

        public void AssignTurnoverType(int turnoverId, ActionSubtypeDto turnoverType)
        {
            var turnover = actions.GetAction<TurnoverViewModel>(turnoverId);
            turnover.Subtype = turnoverType.ConvertTo<TurnoverSubtype>();
            RaiseContainerUpdated(turnover.Container);
            // A new type can create or remove a 24-second violation, so the shot before the
            // turnover is re-evaluated.
            AllowNoReboundOn24SecondViolation(actionsLog.FindPreviousContainer<ShotContainerViewModel>(turnover.Container.Id));
        }

        public void InsertTurnover(GameActionRelativePositionDto position, int turnoverId,
            GameActionTimeInfoDto actionTime, CourtLocationInfoDto location, TeamIdDto teamId, int? playerId,
            ActionSubtypeDto turnoverType)
        {
            var turnover = new TurnoverViewModel(turnoverId, actionTime.ToViewModel(), location.ToViewModel(), teamId)
            {
                Subtype = turnoverType.ConvertTo<TurnoverSubtype>(),
                Player = GetPlayer(teamId, playerId)
            };
            InsertGameAction(turnover, position);
        }

        public void EditTurnover(int turnoverId, GameActionTimeInfoDto actionTime, CourtLocationInfoDto location,
            TeamIdDto teamId, int? playerId, ActionSubtypeDto turnoverType)
        {
            var turnover = actions.GetAction<TurnoverViewModel>(turnoverId);
            var originalPeriodTimeMilliseconds = turnover.Container.GameTime.PeriodTimeInMilliseconds;

            // Fields are set directly with no score tracking; a steal in the same container then
            // moves to the opposing team and the new time.
            turnover.InGameTime = actionTime.ToViewModel();
            turnover.TeamId = teamId;
            turnover.Player = GetPlayer(teamId, playerId);
            turnover.Subtype = turnoverType.ConvertTo<TurnoverSubtype>();
            turnover.FieldLocation = location.ToViewModel();

            if (turnover.Container is TurnoverContainerViewModel container && container.Steal != null)
            {
                container.Steal.TeamId = turnover.TeamId.Opponent();
                container.Steal.InGameTime = turnover.InGameTime;
            }

            RaiseContainerUpdated(turnover.Container);
            RaiseContainerMoveIfNeeded(originalPeriodTimeMilliseconds, turnover.Container);
        }
        #endregion

        #region Blocks

        public void AddBlock(int blockId, int fieldGoalId, int playerId)
        {
            var shotContainer = this.GetGameActionContainer<ShotContainerViewModel>(fieldGoalId);
            // The blocker is looked up on the shooter's opponent; the block joins the shot's
            // container.
            var player = GetPlayer(shotContainer.Shot.TeamId.Opponent(), playerId);
            shotContainer.Block = new BlockViewModel(blockId, shotContainer.Shot, player);
            AddGameAction(shotContainer.Block);
            RaiseContainerUpdated(shotContainer);
        }

        public void EditBlock(int blockId, int playerId)
        {
            var block = actions.GetAction<BlockViewModel>(blockId);
            var container = (ShotContainerViewModel)block.Container;
            // As in EditFoulOn, attributes are copied again from the shot with the team flipped
            // before the player lookup.
            block.CopyCommonAttributes(container.Shot, isTeamOpposite: true);
            block.Player = GetPlayer(block.TeamId, playerId);
            RaiseContainerUpdated(block.Container);
        }

        #endregion

        #region Rebounds

        public void AddRebound(int reboundId, GameActionTimeInfoDto actionTime, int shotId, TeamIdDto teamId,
            int? playerId)
        {
            // Works for any scoring action, field goal or free throw; the rebound's team is taken
            // as given and may be either side.
            var shot = actions.GetAction<ScoringActionViewModel>(shotId);
            var shotContainer = (ScoringActionContainerViewModel) shot.Container;
            var player = GetPlayer(teamId, playerId);
            shotContainer.Rebound = new ReboundViewModel(reboundId, shot, actionTime.ToViewModel(), teamId, player);
            AddGameAction(shotContainer.Rebound);
            RaiseContainerUpdated(shotContainer);
        }

        public void EditRebound(int reboundId, GameActionTimeInfoDto actionTime, TeamIdDto teamId, int? playerId)
        {
            var rebound = actions.GetAction<ReboundViewModel>(reboundId);
            rebound.InGameTime = actionTime.ToViewModel();
            rebound.TeamId = teamId;
            rebound.Player = GetPlayer(teamId, playerId);
            RaiseContainerUpdated(rebound.Container);
        }

        #endregion

        #region Steals

        public void AddSteal(int gameActionId, int turnoverId, int? playerId)
        {
            var turnoverContainer = this.GetGameActionContainer<TurnoverContainerViewModel>(turnoverId);
            // The stealing player is looked up on the turnover team's opponent.
            var player = GetPlayer(turnoverContainer.Turnover.TeamId.Opponent(), playerId);
            turnoverContainer.Steal = new StealViewModel(gameActionId, turnoverContainer.Turnover, player);
            AddGameAction(turnoverContainer.Steal);
            RaiseContainerUpdated(turnoverContainer);
        }

        public void EditSteal(int stealId, int playerId)
        {
            var steal = actions.GetAction<StealViewModel>(stealId);
            var container = (TurnoverContainerViewModel) steal.Container;
            steal.CopyCommonAttributes(container.Turnover, isTeamOpposite: true);
            steal.Player = GetPlayer(steal.TeamId, playerId);
            RaiseContainerUpdated(steal.Container);
        }

        #endregion

        #region Assists

        public void AddAssist(int assistId, int shotId, int playerId)
        {
            var shot = actions.GetAction<ScoringActionViewModel>(shotId);
            var shotContainer = (ScoringActionContainerViewModel)shot.Container;
            // The assisting player is looked up on the shooting team.
            var player = GetPlayer(shot.TeamId, playerId);
            shotContainer.Assist = new AssistViewModel(assistId, shot, player);
            AddGameAction(shotContainer.Assist);
            RaiseContainerUpdated(shotContainer);
        }

        public void EditAssist(int assistId, int playerId)
        {
            var assist = actions.GetAction<AssistViewModel>(assistId);
            // The team is read again from the shot, so an assist follows a shot whose team was
            // edited.
            var shot = actions.GetAction(assist.ShotId);
            assist.TeamId = shot.TeamId;
            assist.Player = GetPlayer(assist.TeamId, playerId);
            RaiseContainerUpdated(assist.Container);
        }

        #endregion

        #region Jump Ball

        public void AddJumpBall(int jumpBallId, GameActionTimeInfoDto actionTime)
        {
            Guard.ArgumentNotNull(actionTime, nameof(actionTime));
            // Expects the JumpBall container created by UpdatePlayersSelectedForJumpBall; the
            // starting jump ball is recorded into it.
            var jumpBallContainer = actionsLog.GetContainer<JumpBallContainerViewModel>();
            jumpBallContainer.StartingJumpBall
                = new JumpBallViewModel(jumpBallId, actionTime.ToViewModel(), JumpBallSubtype.StartPeriod);
            AddGameAction(jumpBallContainer.StartingJumpBall);
            RaiseContainerUpdated(jumpBallContainer);
            gameMessagesManager.SetMatchInProgress(Events);
        }

        public void RecoverJumpball(int jumpBallId, GameActionTimeInfoDto gameActionTime, int jumpBallWonId,
            int jumpBallLostId, TeamIdDto winnerTeamId)
        {
            Guard.ArgumentNotNull(gameActionTime, nameof(gameActionTime));

            var time = gameActionTime.ToViewModel();
            var container = this.GetGameActionContainer<JumpBallContainerViewModel>(jumpBallId);
            // ResolveJumpball creates the Won and Lost actions on the container, and only then are
            // they registered by id.
            container.ResolveJumpball(time, jumpBallWonId, jumpBallLostId, winnerTeamId);

            AddGameAction(container.Won);
            AddGameAction(container.Lost);
            RaiseContainerUpdated(container);
        }

        public void EditJumpBall(int jumpBallId, int team1Player, int team2Player, TeamIdDto winnerTeamId)
        {
            var container = this.GetGameActionContainer<JumpBallContainerViewModel>(jumpBallId);

            container.Team1Player = GetPlayer(TeamIdDto.Team1, team1Player);
            container.Team2Player = GetPlayer(TeamIdDto.Team2, team2Player);
            container.Won.TeamId = winnerTeamId;
            // Winner and loser are always set on opposite teams before SetWonLostPlayers pairs
            // them with the new players.
            container.Lost.TeamId = winnerTeamId.Opponent();

            container.SetWonLostPlayers();

            RaiseContainerUpdated(container);
        }

        public void AddJumpBallSituation(int jumpBallSituationId, GameActionTimeInfoDto actionTime, ActionSubtypeDto reason, JumpBallSituationResolutionPlayerRequestDto playerRequest)
        {
            // The container is built and given the resolution request before the action is
            // registered, then appended by AddContainer.
            var jumpBallSituation = new JumpBallSituationViewModel(jumpBallSituationId, actionTime.ToViewModel(), reason.ConvertTo<JumpBallSituationReason>());
            ((JumpBallSituationContainerViewModel) jumpBallSituation.WrapInContainer()).SetResolutionRequest(playerRequest);
            AddGameAction(jumpBallSituation);
            AddContainer(jumpBallSituation.Container);
        }

        public void EditJumpBallSituation(int jumpBallSituationId, GameActionTimeInfoDto actionTime, ActionSubtypeDto reason)
        {
            var jumpBallSituation = actions.GetAction<JumpBallSituationViewModel>(jumpBallSituationId);
            var originalPeriodTimeMilliseconds = jumpBallSituation.Container.GameTime.PeriodTimeInMilliseconds;

            jumpBallSituation.InGameTime = actionTime.ToViewModel();
            jumpBallSituation.Reason = reason.ConvertTo<JumpBallSituationReason>();

            RaiseContainerUpdated(jumpBallSituation.Container);
            RaiseContainerMoveIfNeeded(originalPeriodTimeMilliseconds, jumpBallSituation.Container);
        }

        public ActionSubtypeDto[] GetApplicableJumpBallSituationReasons()
        {
            // Outside an InProgress or Finished period no reasons apply.
            if (gameTime.Period.Status.NotIn(PeriodStatus.InProgress, PeriodStatus.Finished))
            {
                return new ActionSubtypeDto[0];
            }
            // The newest scoring or jump-ball-situation container decides. A scoring container
            // that NeedsRebound selects the rebound reasons. A jump-ball situation, which the
            // as-cast turns into null, or no match at all selects the other list.
            var lastContainer = actionsLog.FindLastContainer(
                c => (c is ScoringActionContainerViewModel) || (c is JumpBallSituationContainerViewModel)) as ScoringActionContainerViewModel;
            return lastContainer != null && lastContainer.NeedsRebound()
                ? ReboundJumpBallSituationReasons
                : NonReboundJumpBallSituationReasons;
        }
        #endregion

        #region Substitution
        public void AddSubstitution(GameActionTimeInfoDto gameActionTime, TeamIdDto teamId, Guid substitutionGroupId,
            PlayerSubstitutionDto[] playerSubstitutions)
        {
            // Each substitution is registered and grouped in one new container appended at the end
            // of the log.
            AddContainer(CreateSubstitutionsContainerViewModel(gameActionTime, teamId, substitutionGroupId, playerSubstitutions));
            gameMessagesManager.SetMatchInProgress(Events);
        }

        public void InsertSubstitution(GameActionRelativePositionDto position, GameActionTimeInfoDto gameActionTime, TeamIdDto teamId,
            Guid substitutionGroupId, PlayerSubstitutionDto[] playerSubstitutions)
        {
            InsertContainer(position, CreateSubstitutionsContainerViewModel(gameActionTime, teamId, substitutionGroupId, playerSubstitutions));
        }

        public void EditSubstitutionGroup(Guid substitutionGroupId, GameActionTimeInfoDto gameActionTime,
            TeamIdDto teamId, PlayerSubstitutionDto[] modifiedSubstitutions, PlayerSubstitutionDto[] addedSubstitutions, int[] deletedSubstitutionIds)
        {
            // Edits the container of one team's group in three passes: modified substitutions get
            // the new time and player, deleted ones leave the container, added ones are created
            // and registered.
            var container = actionsLog.GetContainer<SubstitutionsContainerViewModel>(
                item => item.SubstitutionGroupId == substitutionGroupId && item.Team == teamId);

            var originalPeriodTimeMilliseconds = container.GameTime.PeriodTimeInMilliseconds;
            
            var inGameTime = gameActionTime.ToViewModel();

            if (modifiedSubstitutions != null)
            {
                foreach (var substitutionDto in modifiedSubstitutions)
                {
                    var substitution = container.GetSubstitution(substitutionDto.SubstitutionId);
                    substitution.InGameTime = inGameTime;
                    substitution.Player = GetPlayer(teamId, substitutionDto.PlayerId);
                }
            }

            if (deletedSubstitutionIds != null)
            {
                foreach (var substitutionId in deletedSubstitutionIds)
                {
                    var substitution = container.GetSubstitution(substitutionId);
                    container.RemoveAction(substitution);
                }
            }

            if (addedSubstitutions != null)
            {
                foreach (var substitutionDto in addedSubstitutions)
                {
                    var player = GetPlayer(teamId, substitutionDto.PlayerId);
                    var substitution = container.AddSubstitution(substitutionDto.SubstitutionId, inGameTime, player, substitutionDto.Type);
                    AddGameAction(substitution);
                }
            }

            // A container left empty is removed from the log; otherwise an update and, if its time
            // changed, a move request follow.
            if (container.IsEmpty())
            {
                actionsLog.RemoveContainer(container, true);
            }
            else
            {
                RaiseContainerUpdated(container);
                RaiseContainerMoveIfNeeded(originalPeriodTimeMilliseconds, container);
            }
        }

        private SubstitutionsContainerViewModel CreateSubstitutionsContainerViewModel(GameActionTimeInfoDto gameActionTime, TeamIdDto teamId, Guid substitutionGroupId, PlayerSubstitutionDto[] playerSubstitutions)
        {
            // Guard rejects a null time and an empty list; every substitution in the new container
            // shares the same in-game time.
            Guard.ArgumentNotNull(gameActionTime, nameof(gameActionTime));
            Guard.ArgumentNotEmpty(playerSubstitutions, nameof(playerSubstitutions));

            var inGameTime = gameActionTime.ToViewModel();
            var container = new SubstitutionsContainerViewModel(substitutionGroupId);
            foreach (var substitution in playerSubstitutions)
            {
                var player = GetPlayer(teamId, substitution.PlayerId);
                var substitutionModel = container.AddSubstitution(substitution.SubstitutionId, inGameTime, player, substitution.Type);
                AddGameAction(substitutionModel);
            }

            return container;
        }
        #endregion

        #region
        public void ChangePlayersOnCourt(TeamIdDto teamId, int[] playerOnCourtIds)
        {
            // Every roster player is flagged by membership in the id list, so players left out are
            // benched.
            foreach (var teamPlayer in GetTeamPlayers(teamId))
            {
                teamPlayer.IsOnCourt = playerOnCourtIds.Contains(teamPlayer.Id);
            }

            Events?.RaisePlayersUpdated(teamId, GetTeamPlayers(teamId).ToArray());
        }
        #endregion

        #region Time Outs

        public void AddTimeout(int timeoutId, GameActionTimeInfoDto actionTime, ActionSubtypeDto timeoutType,
            TeamIdDto teamId)
        {
            var action = new TimeOutViewModel(timeoutId, actionTime.ToViewModel(), timeoutType, teamId);
            
            AddGameAction(action);
            gameMessagesManager.SetMatchInProgress(Events);
        }

        public void InsertTimeout(GameActionRelativePositionDto position, int timeoutId,
            GameActionTimeInfoDto actionTime, ActionSubtypeDto timeoutType, TeamIdDto teamId, bool isBloodRule, bool isCallReview)
        {
            var timeout = new TimeOutViewModel(timeoutId, actionTime.ToViewModel(), timeoutType, teamId)
            {
                IsBloodRule = isBloodRule,
                IsCallReview = isCallReview
            };
            InsertGameAction(timeout, position);
        }

        public void EditTimeout(int timeoutId, GameActionTimeInfoDto actionTime,
            ActionSubtypeDto timeoutType, TeamIdDto teamId, bool isBloodRule, bool isCallReview)
        {
            var timeout = actions.GetAction<TimeOutViewModel>(timeoutId);
            var originalPeriodTimeMilliseconds = timeout.Container.GameTime.PeriodTimeInMilliseconds;

            timeout.InGameTime = actionTime.ToViewModel();
            timeout.TeamId = teamId;
            timeout.Subtype = timeoutType.ConvertTo<TimeOutSubtype>();
            timeout.IsBloodRule = isBloodRule;
            timeout.IsCallReview = isCallReview;

            RaiseContainerUpdated(timeout.Container);
            RaiseContainerMoveIfNeeded(originalPeriodTimeMilliseconds, timeout.Container);
        }
        #endregion

        #region Action movements
        private void RaiseContainerMoveIfNeeded(int originalPeriodTimeMilliseconds, ActionContainerViewModel container)
        {
            // Move requests are made only when the period time differs from the value captured
            // before the edit. Example: a turnover edited from 120000 to 118000 ms triggers a
            // reorder check, while a team-only edit does not.
            if (originalPeriodTimeMilliseconds != container.GameTime.PeriodTimeInMilliseconds)
            {
                RaiseContainerMove(container.Id);
            }
        }

        private void RaiseContainerMove(int containerId)
        {
            // The reorder info decides whether clients are asked to move containers; nothing is
            // raised when none has to move.
            var reorderInfo = GetContainerReorderInfo(containerId);
            if (reorderInfo.HasToBeReordered)
            {
                Events?.RaiseContainersShouldBeMoved(reorderInfo);
            }
        }

        #endregion
        public void RemoveGameAction(int gameActionId)
        {
            // Unknown ids are ignored.
            var action = actions.TryGetAction(gameActionId);
            if (action == null)
            {
                return;
            }

            ShotContainerViewModel originalContainer = null;
            // For a turnover, the shot before its container is found now, while that container is
            // still in the log, so its 24-second flag can be re-evaluated after removal.
            if (action is TurnoverViewModel)
            {
                originalContainer = actionsLog.FindPreviousContainer<ShotContainerViewModel>(action.Container.Id);
            }

            actions.RemoveAction(gameActionId);
            var container = action.Container;
            // A scoring action leaves its shared container under TrackScores. A container left
            // empty is removed, scores are rebuilt for a made shot, and markers are refreshed when
            // the action is in the current period.
            if (container is ScoringActionContainerViewModel sharedContainer && action is ScoringActionViewModel scoringAction)
            {
                actionsLog.TrackScores(sharedContainer, x =>
                {
                    x.RemoveAction(scoringAction);
                });

                if (sharedContainer.IsEmpty())
                {
                    actionsLog.RemoveContainer(sharedContainer, true);
                }

                if (scoringAction.Succeeded)
                {
                    UpdateScoresOnScoreboard();
                }
                if (gameTime.Period.IsPeriodNumber(action.InGameTime.Period))
                {
                    UpdateShotMarkers();
                }
            }
            else
            {
                // Other actions leave their container directly, and an empty container is removed
                // from the log.
                container.RemoveAction(action);
                if (container.IsEmpty())
                {
                    actionsLog.RemoveContainer(container, true);
                }
            }

            // Containers still holding actions get an update.
            if (!container.IsEmpty())
            {
                RaiseContainerUpdated(container);
            }

            // Removing a foul updates the tracker. Its free-throw set is removed when it has no
            // shots yet, or otherwise kept with the foul link and fouled player cleared.
            if (action is FoulViewModel foul)
            {
                foulTracker.OnFoulRemoved(Events, foul, gameTime);

                var ftContainer
                    = actionsLog.FindContainer<FreeThrowContainerViewModel>(ftc => ftc.FoulId == foul.Id);
                if (ftContainer != null)
                {
                    if (!ftContainer.GetShotIds().Any())
                    {
                        actionsLog.RemoveContainer(ftContainer, true);
                    }
                    else
                    {
                        ftContainer.Foul = null;
                        ftContainer.FoulOnPlayerId = null;
                    }
                }
            }

            // Null unless a turnover with a preceding shot was removed.
            AllowNoReboundOn24SecondViolation(originalContainer);

            // If the log now ends in a made shot, the and-one situation points at that shot again.
            if (actionsLog.FindLastContainer() is ShotContainerViewModel lastContainer 
                && lastContainer.Shot?.Succeeded == true)
            {
                SetAndOneSituationDetails(
                    lastContainer.Shot.TeamId, lastContainer.Shot.FieldLocation, lastContainer.Shot.Player?.Id, lastContainer.Shot.Id);
            }

            // The removed action's period gets its no-rebound flags recomputed, as the last
            // container of that period may have changed.
            RecalculateNoReboundAllowed(action.InGameTime?.Period?.Number);
        }

        public void ModifyGameActionInGameTime(int gameActionId, TimeSpan gameClockTime)
        {
            var action = actions.GetAction(gameActionId);
            var originalPeriodTimeMilliseconds = action.Container.GameTime.PeriodTimeInMilliseconds;
            // Only the period time of the existing InGameTime changes; the period itself stays.
            action.InGameTime.PeriodTimeInMilliseconds = (int) gameClockTime.TotalMilliseconds;
            RaiseContainerUpdated(action.Container);
            RaiseContainerMoveIfNeeded(originalPeriodTimeMilliseconds, action.Container);
        }

        public void ModifyGameActionFieldLocation(int gameActionId, CourtLocationInfoDto location)
        {
            var action = actions.GetAction(gameActionId);
            FieldGoalViewModel shot = action as FieldGoalViewModel;
            var locationViewModel = location.ToViewModel();
            if (shot != null)
            {
                // For a made field goal a new point value counts as a score change; no previous
                // location also counts, because the lifted comparison with null is false. Misses
                // never change the score.
                var scoreChanged = shot.Succeeded && !(shot.FieldLocation?.ScoringPoints == locationViewModel.ScoringPoints);
                bool wasTracked = actionsLog.TrackScores((ShotContainerViewModel) shot.Container, containter =>
                {
                    shot.FieldLocation = locationViewModel;
                });

                if (!wasTracked)
                {
                    RaiseContainerUpdated(shot.Container);
                }

                if (scoreChanged)
                {
                    UpdateScoresOnScoreboard();
                }

                UpdateShotMarkers();
            }
            else
            {
                // Non-shot actions just take the location and get a container update.
                action.FieldLocation = locationViewModel;
                RaiseContainerUpdated(action.Container);
            }
        }

        public void ModifyGameActionsFlags(IEnumerable<GameActionFlagsDto> actionsWithFlags)
        {
            foreach (var actionWithFlags in actionsWithFlags)
            {
                var action = actions.GetAction(actionWithFlags.GameActionId);
                // Each entry's flags replace the action's flags wholesale, with one container
                // update per entry.
                action.Flags = actionWithFlags.Flags;
                RaiseContainerUpdated(action.Container);
            }
        }

        public MatchViewModel ConstructViewModel()
        {
            // Players are copied into new arrays, while scoreboards, gameTime and the and-one
            // model are passed as the live objects.
            return new MatchViewModel
            {
                FixtureId = FixtureId,
                ScheduledDate = matchScheduledDate,
                MatchId = matchNumber,
                LeagueMatchId = leagueMatchId,
                State = matchState,
                GameTime = gameTime,
                Team1Scoreboard = team1.Scoreboard,
                Team2Scoreboard = team2.Scoreboard,
                Team1Players = team1.Players.ToArray(),
                Team2Players = team2.Players.ToArray(),
                GameActions = actionsLog.GetContainers(true),
                GameMessage = gameMessagesManager.CurrentMessage,
                ShotMarkers = actionsLog.GetFieldGoalShotMarkers(gameTime.Period),
                GameRules = gameRules.ToViewModel(),
                LicenseDetails = new LicenseDetailedInfo(licenseOptions),
                AndOneSituationModel = andOneSituationModel,
                ScoreStatus = scoreStatus,
                SpectatorsCount = SpectatorsCount
            };
        }

        public ActionContainerViewModel FindGameActionContainer(int gameActionId)
        {
            // Null when the id is not registered.
            return actions.TryGetAction(gameActionId)?.Container;
        }

        public void WaitUntilBootsrapCompleted()
        {
            // Blocks while a rebootstrap is in progress and returns at once otherwise.
            bootstrapEvent.WaitOne();
        }

        public IEnumerable<PlayerViewModel> GetTeamPlayers(TeamIdDto teamId)
        {
            return GetTeam(teamId).Players;
        }

        public override void StartRebootstrapping()
        {
            // Clear runs before the base method, so the state is empty and the wait handle
            // unsignaled when rebootstrapping begins.
            Clear();
            base.StartRebootstrapping();
        }

        public override void FinishRebootstrapping()
        {
            base.FinishRebootstrapping();
            // The handle is signaled only after the base has finished, releasing waiting callers.
            bootstrapEvent.Set();
        }

        private void ResetGameClock(DateTime actualTimeUtc)
        {
            var period = gameTime.Period;
            // A stopped clock shows the full period length for statuses ordered below Finished and
            // 0 from Finished on.
            gameTime.GameClock = new GameClockViewModel
            {
                IsRunning = false,
                RemainingTimeMilliseconds = period.Status < PeriodStatus.Finished ? period.LengthInMilliseconds : 0,
                TimeStampUtc = actualTimeUtc
            };

            Events?.RaiseClockChanged(gameTime);
        }

        private void ResetGameClock(PeriodStatus periodStatus, DateTime actualTimeUtc)
        {
            gameTime.Period.Status = periodStatus;
            ResetGameClock(actualTimeUtc);
        }

        private PlayerViewModel GetPlayer(TeamIdDto teamId, int? playerId)
        {
            // Unspecified team or null id gives null, and so does an id not on the roster.
            if (teamId == TeamIdDto.Unspecified || playerId == null)
            {
                return null;
            }

            return GetTeamPlayers(teamId).FirstOrDefault(p => p.Id == playerId.Value);
        }

        private void UpdateScoresOnScoreboard()
        {
            // Scores are always rebuilt from the log rather than adjusted; no event is raised when
            // both totals are unchanged.
            actionsLog.GetScores(out int team1Score, out int team2Score);
            if (team1.Scoreboard.Score == team1Score && team2.Scoreboard.Score == team2Score)
            {
                return;
            }

            team1.Scoreboard.Score = team1Score;
            team2.Scoreboard.Score = team2Score;
            RaiseScoreBoardsChanged();
        }

        public void SetMatchState(MatchStateDto state, DateTime actualTimeUtc)
        {
            // Finished appends a GameEnd container and Completed a FinalBox container; other known
            // states only change the state, and an unknown value throws before anything changes.
            switch (state)
            {
                case MatchStateDto.Finished:
                    AddContainer(new GameEndContainerViewModel(gameTime.Period, actualTimeUtc));
                    break;

                case MatchStateDto.Completed:
                    AddContainer(new FinalBoxContainerViewModel(gameTime.Period, actualTimeUtc));
                    break;

                case MatchStateDto.NotStarted:
                case MatchStateDto.PreGame:
                case MatchStateDto.InGame:
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }

            matchState = state;
            Events?.RaiseMatchStateChanged(state);
        }

        public void DelayMatch(TimeSpan delay, MatchStartDelayReasonDto reason)
        {
            // Message changes are delegated to the manager, which gets the event sink to announce
            // them.
            gameMessagesManager.SetMatchDelayed(reason, delay, Events);
        }

        public void CancelDelayMatch()
        {
            gameMessagesManager.SetMatchOnTime(Events);
        }

        public void InterruptMatch(MatchInterruptionReasonDto reason)
        {
            gameMessagesManager.SetMatchInterruped(reason, Events);
        }

        private TActionContainerViewModel GetGameActionContainer<TActionContainerViewModel>(int gameActionId)
            where TActionContainerViewModel : GameActionContainerViewModel
        {
            // The cast is unchecked: the id must belong to an action whose container has the
            // requested type.
            var action = actions.GetAction(gameActionId);
            return (TActionContainerViewModel) action.Container;
        }

        private void AddGameAction(ActionViewModel action)
        {
            // Registers the action; if it has no container yet and can master one, it is wrapped
            // and appended. Actions already in a container, or unable to master one, are only
            // registered.
            actions.AddAction(action);

            if (action.Container != null)
            {
                return;
            }

            if (action is IContainerMasterAction masterAction)
            {
                AddContainer(masterAction.WrapInContainer());
            }
        }

        private void InsertGameAction<TActionViewModel>(TActionViewModel action, GameActionRelativePositionDto position)
            where TActionViewModel : ActionViewModel, IContainerMasterAction
        {
            // Same as AddGameAction, but the new container of an uncontained action goes to the
            // requested position.
            actions.AddAction(action);

            if (action.Container is null)
            {
                InsertContainer(position, action.WrapInContainer());
            }
        }

        private void AddContainer(ActionContainerViewModel container)
        {
            // New containers record the shooting directions current when they are appended.
            container.Team1ShootingDirection = team1.Scoreboard.ShootingDirection;
            container.Team2ShootingDirection = team2.Scoreboard.ShootingDirection;
            actionsLog.AddContainer(container);
            Events?.RaiseActionAdded(container);
        }

        private void InsertContainer(GameActionRelativePositionDto positionDto, ActionContainerViewModel container)
        {
            // The reference action's container gives both the anchor and the shooting directions,
            // so an inserted container takes its neighbour's directions rather than the current
            // ones. RelativeOrder is cast straight from the DTO value, and no add event is raised
            // here.
            var relativeAction = actions.GetAction(positionDto.GameActionId);
            var position = new RelativePosition(relativeAction.Container.Id, (RelativeOrder)positionDto.Order);
            container.Team1ShootingDirection = relativeAction.Container.Team1ShootingDirection;
            container.Team2ShootingDirection = relativeAction.Container.Team2ShootingDirection;
            actionsLog.InsertContainer(container, position);

            // Inserting can change which shot ends its period, so the no-rebound flags of that
            // period are recomputed.
            RecalculateNoReboundAllowed(container.GameTime?.Period?.Number);
        }

        #region Fast Breaks

        private void StartFastBreakTracing(TimeSpan gameClock, TeamIdDto teamId)
        {
            fastBreakStart = gameClock;
            fastBreakTeamId = teamId;
        }

        private bool IsFastBreak(TimeSpan gameClock, TeamIdDto teamId)
        {
            // The clock passed in must be below the start value. Tracing must exist, the team must
            // match, and fewer than 8 seconds may have passed. Example: start 300 s and foul at
            // 294 s gives 6 s, true; a foul at 291 s gives 9 s, false.
            if (fastBreakStart == null || fastBreakTeamId == null || fastBreakStart.Value <= gameClock)
            {
                return false;
            }

            var isFastBreakForTeam = teamId == fastBreakTeamId.Value;
            var isFastBreakMadeWithinAllowedTime = 
                fastBreakStart - gameClock < TimespanExtensions.Seconds(FastBreakTimeSeconds);
            return isFastBreakForTeam && isFastBreakMadeWithinAllowedTime;
        }

        /// <summary>
        /// Team and clock value at which possession last changed hands; both cleared by Reset.
        /// </summary>
        private TeamIdDto? fastBreakTeamId;

        private TimeSpan? fastBreakStart;

        /// <summary>
        /// Foul subtypes after which GetDetailedFreeThrowSuggestions offers free throws; Offensive
        /// is not among them.
        /// </summary>
        private static readonly FoulSubtype[] FoulSubtypesFollowedByFreeThrow =
        {
            FoulSubtype.Shooting,
            FoulSubtype.NonShooting,
            FoulSubtype.UnsportsmanlikeShooting,
            FoulSubtype.Unsportsmanlike,
            FoulSubtype.DisqualifyingShooting,
            FoulSubtype.Disqualifying,
            FoulSubtype.Technical,
            FoulSubtype.CoachTechnical,
            FoulSubtype.CoachDisqualifying,
            FoulSubtype.BenchTechnical
        };

        #endregion
        /// <summary>
        /// Width of the fast-break window in seconds used by IsFastBreak.
        /// </summary>
        private const int FastBreakTimeSeconds = 8;

        /// <summary>
        /// The two reason lists that GetApplicableJumpBallSituationReasons chooses between,
        /// depending on whether a rebound is pending.
        /// </summary>
        private static readonly ActionSubtypeDto[] ReboundJumpBallSituationReasons;

        private static readonly ActionSubtypeDto[] NonReboundJumpBallSituationReasons;

        public void ApplyReadOnlyMatchInformation(MatchInformation matchInformation)
        {
            // A null League or Match leaves the matching field null.
            LeagueAbbreviation = matchInformation.League?.LeagueAbbrev;
            DwhMatchId = matchInformation.Match?.MatchId.ToString();
            leagueMatchId = matchInformation.Match?.ExternalId;
        }

        private ContainerReorderInfoModel GetContainerReorderInfo(int containerId)
        {
            // Builds the move request for one container and returns null when the id is not in the
            // log.
            var container = actionsLog.FindContainer<GameActionContainerViewModel>(c => c.Id == containerId);
            if (container == null)
            {
                return null;
            }

            ContainerType[] excludedContainerTypes =
            {
                ContainerType.FinalBox,
                ContainerType.GameEnd,
                ContainerType.StartingFive,
                ContainerType.PeriodEnd,
                ContainerType.PeriodStart,
                ContainerType.JumpBall
            };

            // Candidates are the containers whose time falls in the same rounded slot of the same
            // period, leaving out structural types, sorted by order number.
            var containers = actionsLog.GetContainers(false)
                .Where(c => AreGameTimesEqualForMoving(container.GameTime, c.GameTime)
                            && c.Type.NotIn(excludedContainerTypes))
                .OrderBy(c => c.OrderNumber)
                .ToList();

            // If only this container is in the slot, nothing moves; otherwise the container before
            // the first candidate is prepended as the anchor.
            if (containers.All(c => c.Id == containerId))
            {
                return new ContainerReorderInfoModel(false);
            }

            var prevContainer = actionsLog.FindPreviousContainer<ActionContainerViewModel>(containers.First().Id);
            containers.Insert(0, prevContainer);

            if (!(container is SubstitutionsContainerViewModel substitutionContainer))
            {
                // For a non-substitution container the move is limited to the container itself.
                return new ContainerReorderInfoModel(true,
                    new[] {container.Id},
                    containers.Select(c => c.Id).ToArray(),
                    prevContainer.Id); 
            }

            // A group can have a second container with the same group id. When it exists, the
            // Team1 container makes no request and the Team2 one moves with both containers as
            // limits.
            var periodStartSubstitutions = actionsLog
                .FindContainer<SubstitutionsContainerViewModel>(c => c.SubstitutionGroupId == substitutionContainer.SubstitutionGroupId
                                                                     && c.Id != substitutionContainer.Id);

            if (periodStartSubstitutions != null && substitutionContainer.Team == TeamIdDto.Team1)
            {
                return new ContainerReorderInfoModel(false);
            }

            var idsToCheck = periodStartSubstitutions == null
                ? new [] {prevContainer.Id, container.Id}
                : new [] {prevContainer.Id, container.Id, periodStartSubstitutions.Id};

            // Nothing moves when the slot holds only the anchor, this container and its partner.
            if (containers.All(c => c.Id.In(idsToCheck)))
            {
                return new ContainerReorderInfoModel(false);
            }

            var limits = periodStartSubstitutions == null
                ? new[] {container.Id}
                : new[] {container.Id, periodStartSubstitutions.Id};

            return new ContainerReorderInfoModel(true, limits,
                containers.Select(c => c.Id).ToArray(), prevContainer.Id);
        }

        public void MoveGameActions(int eventTargetEventId, int[] eventGameEventIds, bool movedByUser)
        {
            // Containers of the given actions are deduplicated in first-seen order, then moved to
            // follow the target's container one after another.
            var actionsList = new List<GameActionContainerViewModel>();

            foreach (var eventGameEventId in eventGameEventIds)
            {
                var container = actions.GetAction(eventGameEventId).Container;
                if (!actionsList.Contains(container))
                {
                    actionsList.Add(container);
                }
            }

            if (actionsList.Count == 0)
            {
                Logger.Warn("No containers to move!");
                return;
            }

            var targetContainer = actions.GetAction(eventTargetEventId)?.Container;
            if (targetContainer == null)
            {
                Logger.Warn($"Target action not found for moving game events {eventTargetEventId}");
                return;
            }

            var prevActionId = targetContainer.Id;
            // The first moved container's period decides: a target in another period is replaced
            // by that period's PeriodStart container when one exists.
            var actionPeriod = actionsList[0].GameTime.Period;
            if (!targetContainer.GameTime.IsPeriodNumber(actionPeriod.Number, actionPeriod.IsOvertime))
            {
                // Target belongs to another period, move after target period start
                prevActionId = actionsLog
                    .FindContainer<PeriodStartContainerViewModel>(c => c.GameTime.IsPeriodNumber(actionPeriod.Number, actionPeriod.IsOvertime))?.Id 
                               ?? prevActionId;
            }

            // Each moved container becomes the anchor for the next, so they keep the given order.
            foreach (var container in actionsList)
            {
                var newPositionRelativelyToPrevAction = new RelativePosition(prevActionId, RelativeOrder.After);
                actionsLog.MoveContainer(container, newPositionRelativelyToPrevAction);
                RaiseContainerUpdated(container);
                prevActionId = container.Id;
            }
        }

        public int[] GetPrimaryGameActionIdsByContainers(int[] containerIds)
        {
            // Maps containers to their main action ids: every shot of a free-throw set, every
            // substitution of a group, otherwise the master action. Containers not found are
            // skipped.
            var gameActionIds = new List<int>();
            foreach (var containerId in containerIds)
            {
                var container = actionsLog.GetContainer<GameActionContainerViewModel>(c => c.Id == containerId);
                if (container == null)
                {
                    continue;
                }
                if (container is FreeThrowContainerViewModel ftContainer)
                {
                    gameActionIds.AddRange(ftContainer.GetShotIds());
                }
                else if (container is SubstitutionsContainerViewModel)
                {
                    gameActionIds.AddRange(container.GetActions().Select(c => c.Id));
                }
                else
                {
                    gameActionIds.Add(container.MasterActionId());
                }
            }
            return gameActionIds.ToArray();
        }

        public int GetLastPrimaryAction(int containerId)
        {
            // Walks back from the given container to the nearest game-action container, skipping
            // structural ones; returns 0 when none is found or a substitution group is empty.
            var container = actionsLog.GetContainer<ActionContainerViewModel>(c => c.Id == containerId);
            while (container != null && !(container is GameActionContainerViewModel))
            {
                container = actionsLog.FindPreviousContainer<ActionContainerViewModel>(container.Id);
            }

            if (container is SubstitutionsContainerViewModel substitutionContainer)
            {
                return substitutionContainer.GetActions().LastOrDefault()?.Id ?? 0;
            }

            return container?.MasterActionId() ?? 0;
        }

        private static bool AreGameTimesEqualForMoving(InGameTimeViewModel x, InGameTimeViewModel y)
        {
            // Times match for moving when both are null, or when period number and overtime flag
            // agree and both period times give equal values from RoundedForMoving.
            if (x == null && y == null)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            if (x.Period.Number != y.Period.Number || x.Period.IsOvertime != y.Period.IsOvertime)
            {
                return false;
            }

            var xSeconds = TimeSpan.FromMilliseconds(x.PeriodTimeInMilliseconds);
            var ySeconds = TimeSpan.FromMilliseconds(y.PeriodTimeInMilliseconds);
            return TimeSpanExtensions.RoundedForMoving(xSeconds) == TimeSpanExtensions.RoundedForMoving(ySeconds);
        }

        private void RecalculateNoReboundAllowed(int? periodNumber)
        {
            // Recomputes no-rebound flags for one period; a null period does nothing.
            if (periodNumber is null)
            {
                return;
            }

            // The first container of the period list is flagged if it is a shot with a period time
            // of at most 5000 ms.
            var container = actionsLog.GetPeriodContainersOrderedByOrderNumber(periodNumber.Value).FirstOrDefault();
            if (container is ShotContainerViewModel shotContainer
                && shotContainer.GameTime.PeriodTimeInMilliseconds <= AllowNoReboundPeriodTimeLimitInMiliseconds)
            {
                shotContainer.IsNoReboundAllowed = true;
                RaiseContainerUpdated(shotContainer);
            }

            // Every flagged shot keeps its flag only if nothing follows it in order and its period
            // time is not above 5000 ms, with a null time counting as not above. Others are
            // cleared and updated, so a shot flagged above loses the flag again when later
            // containers exist.
            var allContainers = actionsLog.GetPeriodContainersOrderedByOrderNumber(periodNumber.Value);
            var allShotContainers = allContainers.Where(a => a is ShotContainerViewModel).ToList();
            foreach (var gameAction in allShotContainers.ToList())
            {
                if (!(gameAction is ShotContainerViewModel) || !((ShotContainerViewModel) gameAction).IsNoReboundAllowed)
                {
                    continue;
                }

                if (!allContainers.Exists(c => c.OrderNumber > gameAction.OrderNumber)
                    && !(gameAction.GameTime?.PeriodTimeInMilliseconds > AllowNoReboundPeriodTimeLimitInMiliseconds))
                {
                    continue;
                }

                ((ShotContainerViewModel) gameAction).IsNoReboundAllowed = false;
                RaiseContainerUpdated(gameAction);
            }
        }
    }
}
