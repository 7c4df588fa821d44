/*
 * Handles a fixture's setup changes, game clock control, the editing, moving, deleting and
 * flagging of game actions, and ball possession with the possession arrow. Public commands check
 * the current match, clock and action state, then publish events describing the change. The
 * private ApplyEvent and On… handlers are the only members here that assign fields such as
 * gameClock, ballPossession, possessionArrow, swapPossessionArrow and the fast-break fields, or
 * change the gameActions collection. Several commands publish a chain of events whose order
 * matters: period start and arrow flip before the clock start, descendant removals before their
 * parent's, and a possession recalculation after an action's time is edited or an action is
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Flagging;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    internal partial class Fixture : AggregateRoot
    {
        /// <summary>
        /// Allowed only while the match is in PreGame; otherwise an error is thrown. An event is
        /// raised only when newStatisticians != the current set, so repeating the same set
        /// publishes nothing.
        /// </summary>
        public void UpdateStatisticians(ReadOnlySet<Statistician> newStatisticians)
        {
            if (!MatchState.Equals(MatchState.PreGame))
            {
                throw ErrorCode.CannotUpdateStatisticiansAfterSetupIsComplete
                                   .Exception(Properties.Resources.CannotUpdateStatisticiansAfterSetupIsComplete);
            }

            if (newStatisticians != this.statisticians)
            {
                // The statisticians are sent as DTOs; OnStatistitiansUpdated converts them back
                // and replaces the stored set.
                PublishEvent(new StatisticiansUpdatedEvent(this.Id, DateTime.UtcNow,
                    newStatisticians.Select(s => s.ToDto())));
            }
        }
        /// <summary>
        /// Allowed only in PreGame; the resulting FixtureClearedEvent is handled by
        /// OnFixtureCleared, which calls Initialize.
        /// </summary>
        public void CleanFixture()
        {
            if (!MatchState.Equals(MatchState.PreGame))
            {
                throw ErrorCode.CannotCleanFixtureDataAfterSetupIsComplete
                                   .Exception(Properties.Resources.CannotCleanFixtureDataAfterSetupIsComplete);
            }

            PublishEvent(new FixtureClearedEvent(this.Id, DateTime.UtcNow));
        }
        /// <summary>
        /// Validates a request to place the given actions after targetId, then publishes the move;
        /// the reordering itself happens in the GameActionsMovedEvent handler.
        /// </summary>
        public void MoveGameActions(int[] gameActionIds, int targetId)
        {
            // An empty list returns before the target is looked up, so an unknown targetId raises
            // no error in that case.
            if (!gameActionIds.Any())
            {
                return;
            }

            // The lookup result is discarded; the try only turns any lookup failure into a
            // GameActionNotFound error that names the target id.
            try
            {
                var target = this.gameActions[targetId];
            }
            catch (Exception)
            {
                throw ErrorCode.GameActionNotFound
                    .Exception(string.Format(Properties.Resources.GameActionWithTargetNotFound, targetId));
            }

            var gameActionsToMove = new List<GameAction>();
            foreach (var gameActionId in gameActionIds)
            {
                try
                {
                    var ga = this.gameActions[gameActionId];
                    // Child actions still have to exist, but they are left out of the same-time
                    // check; the published event still carries every requested id.
                    if (ga.GetParent() == null) // exclude children
                    {
                        gameActionsToMove.Add(ga);
                    }
                }
                catch (Exception)
                {
                    throw ErrorCode.GameActionNotFound
                                       .Exception(string.Format(Properties.Resources.GameActionNotFound, gameActionId));
                }
            }

            // Every primary action must have the same RoundedForMoving in-game time as the first
            // one. When every id was a child the list is empty, TrueForAll returns true without
            // calling the lambda, and FirstOrDefault is never dereferenced.
            if (!gameActionsToMove.TrueForAll(c => c.GameTime.InGameTime.RoundedForMoving() == gameActionsToMove.FirstOrDefault().GameTime.InGameTime.RoundedForMoving()))
            {
                throw ErrorCode.NotAllActionsAreOnSameTime
                    .Exception(Properties.Resources.NotAllActionsAreOnSameTime);
            }

            PublishEvent(new GameActionsMovedEvent(this.Id, DateTime.Now, targetId, gameActionIds, true));
        }
        /// <summary>
        /// Does nothing if the clock cannot be updated or is already running. The remaining time is
        /// validated against the clock length that CanUpdateGameClock reports.
        /// </summary>
        public void StartClock(DateTime timeStampUtc, TimeSpan remainingTime)
        {
            if (!this.CanUpdateGameClock(out var gameClockLength) || this.gameClock.IsRunning)
            {
                return;
            }

            this.ValidateRemainingGameTime(remainingTime, gameClockLength);

            if (MatchState.Equals(MatchState.InGame))
            {
                // The first start in a pending period publishes PeriodStarted. For any period
                // other than the first, with no foul recorded in it yet, the arrow also flips to
                // the opponent of the team currently holding it.
                if (this.currentPeriodState.Equals(PeriodState.Pending))
                {
                    this.PublishEvent(new PeriodStartedEvent(this.Id, DateTime.UtcNow, this.currentPeriod.FromDomain()));

                    // The query is lazy and runs only when Any is called.
                    var fouls = this.gameActions.Where(ga => ga.Period == this.currentPeriod && ga.Type == ActionType.Foul);
                    if (!this.currentPeriod.IsFirstGamePeriod && !fouls.Any())
                    {
                        // GetTeam throws if the arrow is Unspecified.
                        this.PublishEvent(
                            new PossessionArrowChangedEvent(this.Id, timeStampUtc, remainingTime, this.GetTeam(this.possessionArrow).Opponent.Id));
                    }
                }
                else
                {
                    // Outside a period start, the arrow flips only if swapPossessionArrow is set.
                    // OnClockStarted clears that flag, so each pending swap is applied at most
                    // once.
                    if (this.swapPossessionArrow)
                    {
                        this.PublishEvent(
                            new PossessionArrowChangedEvent(this.Id, timeStampUtc, remainingTime, this.GetTeam(this.possessionArrow).Opponent.Id));
                    }
                }
            }

            // Published after any period or arrow events. It carries the caller's timestamp and
            // remaining time with running set to true.
            this.PublishEvent(
                new ClockStartedEvent(this.Id, DateTime.UtcNow, new Events.Clock.ClockState(timeStampUtc, remainingTime, true)));
        }
        /// <summary>
        /// Mirrors StartClock. It does nothing unless the clock can be updated and is running.
        /// </summary>
        public void StopClock(DateTime timeStampUtc, TimeSpan remainingTime)
        {
            if (!this.CanUpdateGameClock(out var gameClockLength) || !this.gameClock.IsRunning)
            {
                return;
            }

            this.ValidateRemainingGameTime(remainingTime, gameClockLength);

            this.PublishEvent(
                new ClockStoppedEvent(this.Id, DateTime.UtcNow, new Events.Clock.ClockState(timeStampUtc, remainingTime, false)));
        }
        /// <summary>
        /// Works whether the clock is running or stopped and keeps that running state. The
        /// adjustment is after minus before: 5:00 before and 4:45 after gives -0:15.
        /// </summary>
        public void AdjustClock(DateTime timeStampUtc, TimeSpan remainingTimeBefore, TimeSpan remainingTimeAfter)
        {
            if (!this.CanUpdateGameClock(out var gameClockLength))
            {
                return;
            }

            // before and after must be valid
            this.ValidateRemainingGameTime(remainingTimeBefore, gameClockLength);
            this.ValidateRemainingGameTime(remainingTimeAfter, gameClockLength);

            var clockStateAfter = new Events.Clock.ClockState(timeStampUtc, remainingTimeAfter, this.gameClock.IsRunning);
            var adjustment = remainingTimeAfter - remainingTimeBefore;
            this.PublishEvent(new ClockAdjustedEvent(this.Id, DateTime.UtcNow, clockStateAfter, adjustment));
        }
        /// <summary>
        /// Throws if the action has no court location. Setting the same location again publishes
        /// nothing.
        /// </summary>
        public void SetGameActionFieldLocation(int actionId, CourtLocation location)
        {
            if (!(this.GetGameAction(actionId) is IGameActionWithLocation gameActionWithLocation))
            {
                throw ErrorCode.ActionDoesNotSupportLocation
                                   .Exception(Properties.Resources.ActionDoesNotSupportLocation);
            }

            if (gameActionWithLocation.Location == location)
            {
                return;
            }

            this.PublishEvent(new GameActionFieldLocationModifiedEvent(
                this.Id,
                actionId,
                location.FromDomain()));
        }
        /// <summary>
        /// Only actions implementing IGameActionTimeEdit accept their own time. The new time must
        /// pass the action's validation, and a time equal to the current one is a no-op.
        /// </summary>
        public void SetGameActionTime(int actionId, TimeSpan gameClockTime)
        {
            var gameAction = this.GetGameAction(actionId);
            if (!(gameAction is IGameActionTimeEdit))
            {
                throw ErrorCode.ActionDoesNotSupportOwnGameTime
                    .Exception(Properties.Resources.ActionDoesNotSupportOwnGameTime);
            }

            gameAction.ValidateGameClockTime(gameClockTime);

            if (gameAction.OccuredAt(gameClockTime))
            {
                return;
            }

            // The offset is taken before any event is published, so it reflects the action's
            // original time.
            var increment = gameClockTime - gameAction.GameTime.InGameTime;
            this.PublishEvent(new GameActionTimeModifiedEvent(
                this.Id,
                actionId,
                gameClockTime));

            // Descendants follow the parent. Time-editable ones shift by the same offset, and the
            // others take the new time exactly. Moving a parent from 7:30 to 7:20 gives an offset
            // of -0:10, so an editable child at 7:28 becomes 7:18 and a non-editable child becomes
            // 7:20.
            foreach (var descendant in gameAction.GetDescendants())
            {
                this.PublishEvent(new GameActionTimeModifiedEvent(
                    this.Id,
                    descendant.Id,
                    descendant is IGameActionTimeEdit
                    ? descendant.GameTime.InGameTime + increment
                    : gameClockTime));
            }

            // A time change can alter which action counts as last, so possession is derived again.
            this.ReCalculatePossession();
        }
        /// <summary>
        /// For actions without IGameActionTimeEdit the cast gives null and the event changes
        /// nothing here.
        /// </summary>
        private void ApplyEvent(GameActionTimeModifiedEvent @event)
        {
            (this.gameActions[@event.GameActionId] as IGameActionTimeEdit)?.SetGameClockTime(@event.GameClockTime);
        }
        /// <summary>
        /// The previous primary action is captured before anything is removed, because it is needed
        /// at the end to refresh the following shot's qualifiers.
        /// </summary>
        public void DeleteAction(int actionId)
        {
            var gameAction = this.GetGameAction(actionId);
            var previous = this.gameActions.PreviousPrimary(gameAction);

            // Lets the action itself veto removal by throwing.
            gameAction.ValidateRemoval();

            // Only the last event in the sequence can be removed
            if (gameAction is FreeThrow freeThrow && !freeThrow.IsLastInSequence())
            {
                // Looks only at actions after this one. Deletion is refused only if a later free
                // throw belongs to the same foul; otherwise it proceeds even though
                // IsLastInSequence is false.
                var freeThrows = this.gameActions.EnumerateFrom(actionId).Skip(1).OfType<FreeThrow>();

                var secondFreeThrow = freeThrows.FirstOrDefault(ft => ft.FoulId == freeThrow.FoulId);
                if (secondFreeThrow != null)
                {
                    throw ErrorCode.NotLastInSequenceFreeThrowCannotBeDeleted
                                       .Exception(Properties.Resources.NotLastInSequenceFreeThrowCannotBeDeleted);
                }
            }

            // Descendants are removed before their parent, and the stack pops them in reverse of
            // GetDescendants order.
            var gamesEventToDelete = new Stack<GameAction>(gameAction.GetDescendants());
            while (gamesEventToDelete.Count != 0)
            {
                var gameEventToDelete = gamesEventToDelete.Pop();
                this.DeleteGameAction(gameEventToDelete);

                // Update the Following shot qualifiers in case of offensive foul turnover deletion
                if (gameEventToDelete is OffensiveFoulTurnover)
                {
                    // Passes the id of the action being deleted, not the turnover's id.
                    this.UpdateQualifiersForFollowingShot(gameAction.Id);
                }
            }

            this.DeleteGameAction(gameAction);

            if (gameAction is Rebound deletedReboundInstance)
            {
                // The rebound's shot is passed as null when it is not a FieldGoal.
                this.ValidateShotAndReboundRelation(deletedReboundInstance.Shot as FieldGoal);
            }

            // Possession is not tracked before the game starts, so it is only recalculated after
            // PreGame.
            if (!this.MatchState.Equals(MatchState.PreGame))
            {
                ReCalculatePossession();
            }

            // Only shot or turnover deletions change the qualifiers of the shot that follows the
            // previous primary action.
            if (previous != null && (gameAction is Shot || gameAction is Turnover))
            {
                UpdateQualifiersForFollowingShot(previous.Id);
            }
        }
        /// <summary>
        /// Order of events: the action's removing events, then the removal, then its removed
        /// events.
        /// </summary>
        private void DeleteGameAction(GameAction gameAction)
        {
            this.PublishEvents(gameAction.OnRemoving(this.Id));
            this.PublishEvent(new GameActionRemovedEvent(this.Id, gameAction.Id));
            this.PublishEvents(gameAction.OnRemoved(this.Id));
        }
        /// <summary>
        /// The action gets OnApplyRemoval while it is still in the collection; only then is it
        /// removed.
        /// </summary>
        private void ApplyEvent(GameActionRemovedEvent @event)
        {
            var gameAction = this.GetGameAction(@event.GameActionId);
            gameAction.OnApplyRemoval();

            this.gameActions.Remove(gameAction.Id);
        }
        /// <summary>
        /// Toggles between Reliable and Unreliable on each call. The time parameter only stamps the
        /// event with the current period and clock.
        /// </summary>
        public void ChangeScoreStatus(ClockTime time)
        {
            var status = scoreStatus == ScoreStatus.Reliable
                ? ScoreStatus.Unreliable
                : ScoreStatus.Reliable;

            var actionTime = new GameActionTimeInfo(currentPeriod.FromDomain(), time);
            PublishEvent(new ScoreStatusChangedEvent(Id, DateTime.UtcNow, actionTime, status));
        }
        public GameAction GetGameAction(int actionNo)
        {
            return this.gameActions[actionNo];
        }
        /// <summary>
        /// A failed cast becomes a SpecifiedGameActionIsNotOfType error instead of an
        /// InvalidCastException.
        /// </summary>
        public TGameAction GetGameAction<TGameAction>(int actionNo) where TGameAction : GameAction
        {
            var action = this.GetGameAction(actionNo);
            try
            {
                return (TGameAction)action;
            }
            catch (InvalidCastException)
            {
                var message = string.Format(
                    Properties.Resources.SpecifiedGameActionIsNotOfType,
                    actionNo,
                    nameof(TGameAction));

                throw ErrorCode.SpecifiedGameActionIsNotOfType.Exception(message);
            }
        }
        public void FlagGameAction(int actionId, GameActionFlag flag)
        {
            var action = GetGameAction(actionId);
            this.FlagGameAction(action, flag);
        }
        /// <summary>
        /// Both wrappers share one three-argument FlagGameActions, passing null for the list that
        /// is not used.
        /// </summary>
        public void UnflagGameActions(GameActionFlag flag, IEnumerable<GameAction> gameActionsToUnflag)
        {
            this.FlagGameActions(flag, null, gameActionsToUnflag);
        }
        public void FlagGameActions(GameActionFlag flag, IEnumerable<GameAction> gameActionsToFlag)
        {
            this.FlagGameActions(flag, gameActionsToFlag, null);
        }
        /// <summary>
        /// An iterator that yields nothing when there is no current period. It walks from the last
        /// item backwards and stops at the first one from another period, yielding each item
        /// followed by its descendants, so the latest actions come first.
        /// </summary>
        public IEnumerable<GameAction> GetCurrentPeriodGameActions()
        {
            if (this.currentPeriod == null)
            {
                yield break;
            }

            var primaryEvents = gameActions.ReverseEnumerate().TakeWhile(item => item.Period == this.currentPeriod);
            foreach (var primaryEvent in primaryEvents)
            {
                yield return primaryEvent;

                foreach (var child in primaryEvent.GetDescendants())
                {
                    yield return child;
                }
            }
        }
        /// <summary>
        /// The flag records that license options arrived through an event.
        /// </summary>
        private void OnLicenseOptionsSet(LicenseOptionsSetEvent @event)
        {
            this.licenseOptions = @event.Options;
            licenseOptionsEventProduced = true;
        }
        private void OnStatistitiansUpdated(StatisticiansUpdatedEvent @event)
        {
            this.statisticians = new ReadOnlySet<Statistician>(@event.Statisticians.Select(s => s.ToDomain()));
        }
        private void OnOperatingModeUpdated(OperatingModeUpdatedEvent @event)
        {
            this.operatingMode = @event.OperatingMode.FromDto();
        }
        private void OnGameSettingsUpdated(GameRulesUpdatedEvent @event)
        {
            this.gameRules = @event.GameRules.ToDomain();
        }
        private void OnOfficialsUpdated(OfficialsUpdatedEvent @event)
        {
            this.officials = new System.Collections.ObjectModel.ReadOnlyCollection<Official>(@event.Officials.Select(o => o.Translate()).ToList());
        }
        /// <summary>
        /// A null member list is passed on as null, not as an empty list.
        /// </summary>
        private void OnTeamMembersUpdated(TeamMembersUpdatedEvent @event)
        {
            var team = this.GetTeam(@event.TeamId);

            team.SetTeamMembers(@event.Members?.Select(m => m.Translate()));
        }
        private void OnTeamPlayersUpdated(TeamPlayersUpdatedEvent @event)
        {
            var team = this.GetTeam(@event.TeamId);

            team.SetPlayers(@event.Players?.Select(p => p.Translate()));
        }
        private void OnTeamGeneralInformationUpdated(TeamGeneralInfoUpdatedEvent @event)
        {
            this.GetTeam(@event.TeamId).Details = @event.TeamInfo.FromDto();
        }
        /// <summary>
        /// One event carries both teams' directions, so both are always set together.
        /// </summary>
        private void OnTeamShootingDirectionUpdated(TeamShootingDirectionUpdatedEvent @event)
        {
            this.team1.ShootingDirection = @event.Team1ShootingDirection;
            this.team2.ShootingDirection = @event.Team2ShootingDirection;
        }
        private void OnTeamBenchLocationUpdated(TeamBenchLocationUpdatedEvent @event)
        {
            this.team1.BenchLocation = @event.Team1BenchLocation;
            this.team2.BenchLocation = @event.Team2BenchLocation;
        }
        private void OnGeneralInformationUpdated(GeneralGameDetailsUpdatedEvent @event)
        {
            this.gameDetails = @event.GameDetails.Translate();
        }
        private void OnClockAdjusted(ClockAdjustedEvent @event)
        {
            this.gameClock = @event.ClockStateAfterAdjustment.ToDomain();
        }
        private void OnClockStopped(ClockStoppedEvent @event)
        {
            this.gameClock = @event.ClockState.ToDomain();
        }
        /// <summary>
        /// Clearing the swap flag here is what makes a pending arrow swap in StartClock one-shot.
        /// </summary>
        private void OnClockStarted(ClockStartedEvent @event)
        {
            this.gameClock = @event.ClockState.ToDomain();
            this.swapPossessionArrow = false;
        }
        private void ApplyEvent(GameActionFieldLocationModifiedEvent @event)
        {
            ((IGameActionWithLocation)this.gameActions[@event.GameActionId]).Location = @event.Location.ToDomain();
        }
        /// <summary>
        /// Each listed action's flags are replaced wholesale by the set in the event.
        /// </summary>
        private void ApplyEvent(GameActionsFlagsModifiedEvent @event)
        {
            foreach (var gaf in @event.GameActionsWithFlagsUpdated)
            {
                this.gameActions[gaf.GameActionId].Flags = new ReadOnlySet<GameActionFlag>(gaf.Flags);
            }
        }
        /// <summary>
        /// Requires the game to be in progress. An event is raised only when the team actually
        /// changes.
        /// </summary>
        public void ChangeBallPossession(TeamId team, ClockTime clockTime)
        {
            CheckGameIsInGameState();

            if (this.ballPossession != team)
            {
                this.PublishEvent(new BallPossessionChangedEvent(this.Id, clockTime.ActualTimeUtc, clockTime.GameTime, team));
            }
        }
        /// <summary>
        /// Besides storing possession, this handler tracks fast breaks. Setting possession to
        /// Unspecified, or having no actions yet, leaves the fast-break state untouched.
        /// </summary>
        private void ApplyEvent(BallPossessionChangedEvent @event)
        {
            this.ballPossession = @event.BallPossession;

            if (this.ballPossession == TeamId.Unspecified)
            {
                return;
            }

            var lastGameAction = this.gameActions.Last;
            if (lastGameAction == null)
            {
                return;
            }

            // Possession is read from the last action or, if it has none, from that action's
            // parent.
            var fastBreakActionTeamId = lastGameAction.GetBallPosession() ?? lastGameAction.GetParent()?.GetBallPosession();

            // A new fast break starts only when the team differs and the last action is not older
            // than the one that set the current fast break. With fastBreakTeamId Team1, setting id
            // 35 and last action 40 showing Team2, the start becomes action 40's time, the team
            // becomes Team2 and the setting id becomes 40.
            if (this.fastBreakTeamId != fastBreakActionTeamId && lastGameAction.Id >= this.fastBreakSettingActionId)
            {
                this.fastBreakStart = lastGameAction.GameTime.InGameTime;
                // If no action reports possession, the newly stored ballPossession is used.
                this.fastBreakTeamId = fastBreakActionTeamId != null ? fastBreakActionTeamId.Value : this.ballPossession;
                this.fastBreakSettingActionId = lastGameAction.Id;
            }
        }
        /// <summary>
        /// Requires the game to be in progress. An event is raised only when the arrow actually
        /// changes.
        /// </summary>
        public void ChangePossessionArrow(TeamId team, ClockTime clockTime)
        {
            CheckGameIsInGameState();

            if (this.possessionArrow != team)
            {
                this.PublishEvent(new PossessionArrowChangedEvent(
                    this.Id,
                    clockTime.ActualTimeUtc,
                    clockTime.GameTime,
                    team));
            }
        }
        private void ApplyEvent(PossessionArrowChangedEvent @event)
        {
            this.possessionArrow = @event.PossessionArrow;
        }
        private void OnFixtureCleared(FixtureClearedEvent @event)
        {
            this.Initialize();
        }
        private void ApplyEvent(ScoreStatusChangedEvent @event)
        {
            scoreStatus = @event.Status;
        }
        /// <summary>
        /// Each id is placed after the previously placed one, so the given order is kept: target 10
        /// with ids [14, 15] puts 14 after 10 and 15 after 14.
        /// </summary>
        private void ApplyEvent(GameActionsMovedEvent @event)
        {
            var targetEventIdToInsertAfter = @event.TargetEventIdToInsertAfter;

            foreach (var gameActionId in @event.GameEventIds)
            {
                this.gameActions.MoveAfter(targetEventIdToInsertAfter, gameActionId);
                targetEventIdToInsertAfter = gameActionId;
            }

            // Reordering can change who is on court, so both lineups are rebuilt from the starting
            // five and the new action order, and then checked.
            this.team1.UpdatePlayerOnCourt(this.team1.GetStartingFive(), this.gameActions);
            this.team2.UpdatePlayerOnCourt(this.team2.GetStartingFive(), this.gameActions);

            this.CheckPlayersOnCourt(this.gameActions);
        }
        /// <summary>
        /// Publishes a single-action move only when the action's time now differs from
        /// originalClock. The direction flag is true when the new in-game time is greater than the
        /// original.
        /// </summary>
        private void MoveGameActionIfNeeded(int gameActionId, TimeSpan originalClock)
        {
            var gameAction = this.GetGameAction(gameActionId);
            if (gameAction.GameTime.InGameTime != originalClock)
            {
                var gameActionToMoveAfter = this.gameActions.GetPreviousForMoving(gameActionId, gameAction.GameTime, gameAction.GameTime.InGameTime > originalClock, 1);
                var primaryGameActionBeforeMovableGameAction = this.gameActions.PreviousPrimary(gameAction);

                // Only if previous is not a child, and there are not same targets
                if (gameActionToMoveAfter != null && gameActionToMoveAfter != primaryGameActionBeforeMovableGameAction)
                {
                    this.PublishEvent(new GameActionsMovedEvent(this.Id, DateTime.UtcNow, gameActionToMoveAfter.Id, new[] { gameActionId }, false));
                }
            }
        }
        /// <summary>
        /// Skips back over timeouts and substitutions to the last action that can decide
        /// possession, using that action's possession or its parent's. Without either, the current
        /// possession stays and nothing is published.
        /// </summary>
        private void ReCalculatePossession()
        {
            var lastGameAction = this.gameActions.Last;
            while (lastGameAction is TimeOut || lastGameAction is Substitution)
            {
                lastGameAction = this.gameActions.Previous(lastGameAction);
            }

            var gameActionPosession = lastGameAction?.GetBallPosession();
            var parent = lastGameAction?.GetParent();
            if (gameActionPosession == null && parent != null)
            {
                gameActionPosession = parent.GetBallPosession();
            }
            var recalculatedPossession = gameActionPosession ?? this.ballPossession;
            if (recalculatedPossession == this.ballPossession)
            {
                return;
            }

            DateTime actualTime;
            TimeSpan gameTime;
            // The event is stamped with the deciding action's times.
            if (lastGameAction != null)
            {
                actualTime = lastGameAction.GameTime.ActualTimeUtc;
                gameTime = lastGameAction.GameTime.InGameTime;
            }
            else
            {
                actualTime = DateTime.UtcNow;
                gameTime = this.currentPeriod.Length;
            }

            this.PublishEvent(new BallPossessionChangedEvent(this.Id, actualTime, gameTime, recalculatedPossession));
        }
        /// <summary>
        /// Unspecified raises InvalidTeamId, and any other unknown value raises
        /// NotSupportedException.
        /// </summary>
        private Team GetTeam(TeamId teamId)
        {
            switch (teamId)
            {
                case TeamId.Team1: return this.team1;
                case TeamId.Team2: return this.team2;
                case TeamId.Unspecified:
                    throw ErrorCode.InvalidTeamId
                        .Exception(string.Format(Properties.Resources.InvalidTeamId, this.team1.Id, this.team2.Id));

                default:
                    throw new NotSupportedException(string.Format(Properties.Resources.TeamIdNotSupported, teamId));
            }
        }
        /// <summary>
        /// Unlike GetTeam, Unspecified gives null instead of an error.
        /// </summary>
        private Team GetTeamOptional(TeamId teamId)
        {
            if (teamId == TeamId.Unspecified)
            {
                return null;
            }

            return this.GetTeam(teamId);
        }
    }
}
