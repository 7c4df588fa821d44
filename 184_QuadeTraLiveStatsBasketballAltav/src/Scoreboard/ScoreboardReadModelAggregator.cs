/*
 * Keeps a per-fixture scoreboard read model current from a live event stream. The constructor
 * registers one handler per event type with the base dispatcher. Every handler goes through
 * GetOrCreateAggregatedValue for the fixture. Team, player and on-court handlers edit the team
 * view models and may broadcast, while match, period and clock handlers only store state. Foul,
 * shot, rebound, assist, block, steal and action-change events carry no data used here: they only
 * trigger UpdateScoreboard, which copies both teams' figures from the injected box score
 * aggregator and raises a state change. While a fixture is rebootstrapping, recopies and
 * broadcasts are skipped, and AfterRebootstrap performs a single update instead.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{
    public class ScoreboardReadModelAggregator : AltavelReadModelAggregator<ScoreboardValue>
    {
        /// <summary>
        /// Source of every stat shown; the scoreboard keeps no counts of its own and copies them
        /// from here on each stat event, so if this aggregator has not yet applied the event being
        /// handled, the copied figures lag by that event.
        /// </summary>
        private readonly BoxScoreReadModelAggregator boxScoreAggregator;

        public ScoreboardReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber, BoxScoreReadModelAggregator boxScoreAggregator)
            : base(eventStreamSubscriber)
        {
            this.boxScoreAggregator = boxScoreAggregator;

            // Registration is per event type and picks the matching ApplyEvent overload by its
            // parameter type; an event type left out of this list never reaches this class, so any
            // new event that changes stats needs both a line here and its own handler.
            Dispatcher.Register<LicenseOptionsSetEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);

            // Match State Control
            Dispatcher.Register<PregameStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchCancelledEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchFinishedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchCompletedEventDto>(this, ApplyEvent);

            // Period Control
            Dispatcher.Register<PeriodSetupEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodFinishedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodConfirmedEventDto>(this, ApplyEvent);

            // Clock
            Dispatcher.Register<ClockStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ClockStoppedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ClockAdjustedEventDto>(this, ApplyEvent);

            // Fouls
            Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);

            // Shots
            Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockEditedEventDto>(this, ApplyEvent);

            // Turnover
            Dispatcher.Register<StealRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealEditedEventDto>(this, ApplyEvent);

            // The following events can change stats by deleting actions that they refer to.
            Dispatcher.Register<GameActionRemovedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, ApplyEvent);

            // Players on court
            Dispatcher.Register<PlayersOnCourtChangedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StartingFiveUpdatedEventDto>(this, ApplyEvent);
        }

        /// <summary>
        /// An unknown fixture id gets a freshly created value rather than null, so callers always
        /// receive a view model.
        /// </summary>
        public ScoreboardViewModel GetScoreboardViewModel(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).Scoreboard;
        }

        private void ApplyEvent(LicenseOptionsSetEventDto @event)
        {
            var scoreboardValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Only stored; it is read when TeamPlayersUpdated builds player names, so names
            // already built keep their old format until the next player update for that team.
            scoreboardValue.UseInternationalNamesForPlayers = @event.Options.NameDisplayInternationalFormat;
        }

        private void ApplyEvent(TeamGeneralInfoUpdatedEventDto @event)
        {
            var scoreboardValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var teamDto = scoreboardValue.GetTeamViewModel(@event.TeamId);

            teamDto.Name = @event.TeamInfo.Name;
            teamDto.Code = @event.TeamInfo.ShortCode;
            teamDto.PrimaryColor = @event.TeamInfo.PrimaryColor;
            teamDto.SecondaryColor = @event.TeamInfo.SecondaryColor;

            // Names and colours need no stats, so this broadcasts directly without a box score
            // recopy; it stays silent during rebootstrap and while the match state is still
            // NotStarted.
            if (!scoreboardValue.IsRebootstrapping
                && scoreboardValue.MatchState != MatchStateDto.NotStarted) // I.e. Match has been setup
                RaiseStateChanged(@event.FixtureId);
        }

        private void ApplyEvent(TeamPlayersUpdatedEventDto @event)
        {
            var scoreboardValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var teamDto = scoreboardValue.GetTeamViewModel(@event.TeamId);

            var useInternationalNames = scoreboardValue.UseInternationalNamesForPlayers;
            // Replaces the whole array with new objects, dropping inactive players and ordering by
            // SortableShirtNumber; IsOnCourt flags set earlier by lineup events are not carried
            // over to the new objects until the next such event.
            teamDto.Players = 
                @event.Players.Where(p => p.IsActive).Select(p => new PlayerViewModel(p.PlayerId, p.ShirtNumber,
                    ConstructPlayerName(p, useInternationalNames))).OrderBy(p => p.SortableShirtNumber).ToArray();

            // Unlike a team info change, a player list change runs the full recopy from the box
            // score before broadcasting.
            if (!scoreboardValue.IsRebootstrapping
                && scoreboardValue.MatchState != MatchStateDto.NotStarted) // I.e. Match has been setup
                UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(PlayersOnCourtChangedEventDto @event)
        {
            var scoreboardValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var teamDto = scoreboardValue.GetTeamViewModel(@event.TeamId);

            // Every listed player is overwritten, so one missing from PlayerOnCourtIds becomes off
            // court; ids in the event that match no listed player, such as inactive ones dropped
            // above, have no effect.
            foreach (var playerDto in teamDto.Players)
                playerDto.IsOnCourt = @event.PlayerOnCourtIds.Contains(playerDto.Id);

            if (!scoreboardValue.IsRebootstrapping
                && scoreboardValue.MatchState != MatchStateDto.NotStarted) // I.e. Match has been setup
                UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(StartingFiveUpdatedEventDto @event)
        {
            var scoreboardValue = GetOrCreateAggregatedValue(@event.FixtureId);
            var team1Dto = scoreboardValue.GetTeamViewModel(TeamIdDto.Team1);
            var team2Dto = scoreboardValue.GetTeamViewModel(TeamIdDto.Team2);

            // One event sets both teams; any listed player absent from their team's starting five
            // is marked off court.
            foreach (var playerDto in team1Dto.Players)
                playerDto.IsOnCourt = @event.Team1StartingFive.Contains(playerDto.Id);

            foreach (var playerDto in team2Dto.Players)
                playerDto.IsOnCourt = @event.Team2StartingFive.Contains(playerDto.Id);

            // Only the rebootstrap check applies here, so a starting five is broadcast even while
            // the match state is still NotStarted.
            if (!scoreboardValue.IsRebootstrapping)
                RaiseStateChanged(@event.FixtureId);
        }

        private void ApplyEvent(FixtureClearedEventDto @event)
        {
            // The fixture's value is reset in place and nothing is broadcast, so clients see the
            // cleared state only with the next broadcast.
            GetOrCreateAggregatedValue(@event.FixtureId).Reset();
        }

        private void ApplyEvent(PregameStartedEventDto @event)
        {
            // The match-state handlers do not broadcast; once one of them sets a state other than
            // NotStarted, team and player updates begin to broadcast.
            UpdateMatchState(@event.FixtureId, MatchStateDto.PreGame);
        }

        private void ApplyEvent(MatchStartedEventDto @event)
        {
            UpdateMatchState(@event.FixtureId, MatchStateDto.InGame);
        }

        private void ApplyEvent(MatchCancelledEventDto @event)
        {
            UpdateMatchState(@event.FixtureId, MatchStateDto.Cancelled);
        }

        private void ApplyEvent(MatchFinishedEventDto @event)
        {
            UpdateMatchState(@event.FixtureId, MatchStateDto.Finished);
        }

        private void ApplyEvent(MatchCompletedEventDto @event)
        {
            UpdateMatchState(@event.FixtureId, MatchStateDto.Completed);
        }

        private void ApplyEvent(PeriodSetupEventDto @event)
        {
            // The period handlers replace CurrentPeriod with whichever period the latest event
            // names, without broadcasting.
            UpdatePeriodState(@event.FixtureId, @event.Period, PeriodStatus.Pending);
        }

        private void ApplyEvent(PeriodFinishedEventDto @event)
        {
            UpdatePeriodState(@event.FixtureId, @event.Period, PeriodStatus.Finished);
        }

        private void ApplyEvent(PeriodStartedEventDto @event)
        {
            UpdatePeriodState(@event.FixtureId, @event.Period, PeriodStatus.InProgress);
        }

        private void ApplyEvent(PeriodConfirmedEventDto @event)
        {
            UpdatePeriodState(@event.FixtureId, @event.Period, PeriodStatus.Confirmed);
        }

        private void ApplyEvent(ClockStartedEventDto @event)
        {
            UpdateGameClockState(@event.FixtureId, @event.ClockState);
        }

        private void ApplyEvent(ClockStoppedEventDto @event)
        {
            UpdateGameClockState(@event.FixtureId, @event.ClockState);
        }

        private void ApplyEvent(ClockAdjustedEventDto @event)
        {
            // An adjustment stores the state after the change, so the clock view always shows the
            // corrected values.
            UpdateGameClockState(@event.FixtureId, @event.ClockStateAfterAdjustment);
        }

        private void ApplyEvent(FoulRegisteredEventDto @event)
        {
            // Each foul, shot, rebound, assist, block and steal handler ignores its payload apart
            // from FixtureId and requests a full recopy and broadcast.
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(FoulAllocatedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(FoulTypeAssignedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(FoulInsertedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(FoulEditedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(FreeThrowRegisteredEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(FreeThrowInsertedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(FreeThrowEditedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(FreeThrowResultUpdatedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(ReboundRegisteredEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(ReboundEditedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(FieldGoalRegisteredEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(FieldGoalInsertedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(FieldGoalEditedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(AssistRegisteredEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(AssistEditedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(BlockRegisteredEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(BlockEditedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(StealRegisteredEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(StealEditedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(GameActionRemovedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        private void ApplyEvent(GameActionFieldLocationModifiedEventDto @event)
        {
            UpdateScoreboard(@event.FixtureId);
        }

        /// <summary>
        /// Runs in place of the recopies and broadcasts that each handler skipped while
        /// rebootstrapping, using the value the base class passes in; if IsRebootstrapping is still
        /// true for that value, the overload below returns without any effect.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, ScoreboardValue aggregatedValue)
        {
            UpdateScoreboard(aggregatedValue, fixtureId);
        }

        /// <summary>
        /// Stored only; the new state reaches clients with the next broadcast triggered by another
        /// event.
        /// </summary>
        private void UpdateMatchState(string fixtureId, MatchStateDto matchState)
        {
            var scoreboard = GetOrCreateAggregatedValue(fixtureId);
            scoreboard.MatchState = matchState;
        }

        private void UpdatePeriodState(string fixtureId, PeriodInfoDto period, PeriodStatus periodStatus)
        {
            var scoreboard = GetOrCreateAggregatedValue(fixtureId);
            // A new view model is built each time, so the latest period event wins whichever
            // period it refers to.
            scoreboard.CurrentPeriod = new PeriodViewModel(period, periodStatus);
        }

        private void UpdateGameClockState(string fixtureId, ClockStateDto clockState)
        {
            var scoreboard = GetOrCreateAggregatedValue(fixtureId);
            // Replaced as a whole with a new view model and not broadcast; the timestamp records
            // when the reading was taken alongside the remaining time.
            scoreboard.GameClock = new GameClockViewModel
            {
                IsRunning = clockState.IsRunning,
                RemainingTimeMilliseconds = (int)clockState.RemainingTime.TotalMilliseconds,
                TimeStampUtc = clockState.TimeStampUtc
            };
        }

        private void UpdateScoreboard(string fixtureId)
        {
            var scoreboardValue = GetOrCreateAggregatedValue(fixtureId);
            UpdateScoreboard(scoreboardValue, fixtureId);
        }

        /// <summary>
        /// Shared by every stat handler and by AfterRebootstrap; it reads both teams from one box
        /// score snapshot, so both figures come from the same state of the box score aggregator.
        /// </summary>
        private void UpdateScoreboard(ScoreboardValue scoreboardValue, string fixtureId)
        {
            // Any exception is logged and swallowed so the dispatcher is not interrupted; if Team1
            // is updated and Team2 then throws, Team1's new figures stay in place but no broadcast
            // is raised.
            try
            {
                // The rebootstrap guard sits inside this method, so even stat handlers that check
                // nothing themselves stay silent during a rebootstrap.
                if (scoreboardValue.IsRebootstrapping)
                    return;

                var boxScore = boxScoreAggregator.GetBoxScore(fixtureId);

                scoreboardValue.UpdateFromBoxScore(TeamIdDto.Team1, boxScore.Team1BoxScore);
                scoreboardValue.UpdateFromBoxScore(TeamIdDto.Team2, boxScore.Team2BoxScore);

                // Broadcast happens only after both teams are copied, so clients never see one
                // team updated and the other stale from this path.
                RaiseStateChanged(fixtureId);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error updating scoreboard");
            }
        }

        /// <summary>
        /// Order of choice: ScoreboardName, then the international pair, then the local pair. With
        /// no ScoreboardName, use of international names on, InternationalName "Ab" and
        /// InternationalSurname "Cd", the result is "A. Cd".
        /// </summary>
        private string ConstructPlayerName(PlayerInfoDto playerInfo, bool useInternationalNames)
        {
            // Player custom name takes priority over automatic naming
            if (!string.IsNullOrWhiteSpace(playerInfo.ScoreboardName))
                return playerInfo.ScoreboardName;

            // International names are used only when the option is on and both international parts
            // are non-blank; if either is blank, the local Name and Surname are used as a pair, so
            // the two parts are never mixed.
            useInternationalNames = useInternationalNames &&
                                    !string.IsNullOrWhiteSpace(playerInfo.InternationalName) &&
                                    !string.IsNullOrWhiteSpace(playerInfo.InternationalSurname);

            var displayName = useInternationalNames ? playerInfo.InternationalName : playerInfo.Name;
            var displaySurname = useInternationalNames ? playerInfo.InternationalSurname : playerInfo.Surname;

            // Only the first character of the given name is kept, e.g. Name "Ef" and Surname "Gh"
            // give "E. Gh"; with a blank given name the surname is returned alone, e.g. "Gh".
            if (!string.IsNullOrWhiteSpace(displayName))
                return $"{displayName[0]}. {displaySurname}";

            return displaySurname;
        }
    }
}
