/*
 * Part of Fixture that keeps each team's on-court lineup in step with substitution groups, and
 * that handles timeout and turnover actions. The internal command methods check rules and input,
 * then publish event DTOs. The ApplyEvent handlers registered with EventDispatcher for those event
 * types change _gameActions, the per-period timeout counters in PeriodAggregate, and the
 * substitution groups. Each SubstitutionGroup stores both teams' players after it.
 * Team.PlayersOnCourt mirrors the last group, or the starting five when there are no groups.
 * Editing a group rebuilds its lineup from the lineup in effect before it, then recomputes legacy
 * groups and finally refreshes the teams' current lineups.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Domain.State;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using ErrorCode = QuadeTra.LiveStats.Basketball.Domain.ErrorCode;

namespace QuadeTra.LiveStats.Basketball.Domain;

public sealed partial class Fixture
{
    /// <summary>
    /// Takes the current lineups from the last entry in _substitutionGroups, so it is only correct
    /// after every group's stored lineup is up to date. With no groups, both teams fall back to
    /// their starting five.
    /// </summary>
    private void SetLatestPlayersOnCourt()
    {
        SubstitutionGroup? lastSubstitutionGroup = _substitutionGroups.LastOrDefault();

        if (lastSubstitutionGroup == null)
        {
            Team1.PlayersOnCourt = Team1.GetStartingFive();
            Team2.PlayersOnCourt = Team2.GetStartingFive();
        }
        else
        {
            Team1.PlayersOnCourt = lastSubstitutionGroup.Team1PlayersOnCourt.ToReadOnlySet();
            Team2.PlayersOnCourt = lastSubstitutionGroup.Team2PlayersOnCourt.ToReadOnlySet();
        }
    }

    /// <summary>
    /// Finds a substitution of the edited group for the given team, and throws if the group has
    /// none for that team. The previous primary action and the action after the group are captured
    /// before anything is modified, because deletions and insertions below change the neighbours
    /// these lookups would find.
    /// </summary>
    private void ApplyEvent(SubstitutionGroupEditedEventDto @event)
    {
        Substitution? substitution =
            _gameActions.OfType<Substitution>()
                .FirstOrDefault(item => item.GroupId == @event.SubstitutionGroupId && item.Team.Id == @event.TeamId);

        if (substitution == null)
        {
            throw new InvalidOperationException(string.Format(Resources.SubstitutionGroupWithSpecifiedGroupIdNotFound, @event.SubstitutionGroupId));
        }

        Team team = substitution.Team;

        GameAction previousPrimaryEvent = _gameActions.PreviousPrimary(substitution);

        // New substitutions take the existing substitution's game time with only the game clock
        // replaced by the edited value.
        GameTime gameTime = substitution.GameTime.SetGameClockTime(@event.GameTime.GameTime);

        // Walks forward from the found substitution past the run of this group's substitutions.
        // The first other action becomes the insertion anchor, or null when the group runs to the
        // end of the list.
        GameAction? actionAfterGroup =
            _gameActions.EnumerateFrom(substitution.Id)
                .SkipWhile(item => item is Substitution sub && sub.GroupId == @event.SubstitutionGroupId)
                .FirstOrDefault();

        long[] playersOnCourtTeam1;
        long[] playersOnCourtTeam2;

        // Only modified substitutions get the new clock time and player. Substitutions that are
        // neither modified nor deleted keep their existing values.
        if (@event.ModifiedSubstitutions != null)
        {
            foreach (PlayerSubstitutionDto modifiedSubstitution in @event.ModifiedSubstitutions)
            {
                Substitution s = GetGameAction<Substitution>(modifiedSubstitution.SubstitutionId);

                s.SetGameClockTime(@event.GameTime.GameTime);

                s.PlayerId = modifiedSubstitution.PlayerId;
            }
        }

        if (@event.DeletedSubstitutionIds != null)
        {
            foreach (int deletedSubstitutionId in @event.DeletedSubstitutionIds)
            {
                _gameActions.Remove(deletedSubstitutionId);
            }
        }

        if (@event.AddedSubstitutions != null)
        {
            // Each added substitution is inserted before the anchor action, so the additions stay
            // after the group's existing members in the order given. Without an anchor they are
            // appended at the end.
            if (actionAfterGroup != null)
            {
                GameActionRelativePosition afterActionReference = new(actionAfterGroup.Id, RelativeOrderDto.Before);

                foreach (PlayerSubstitutionDto addedSubstitution in @event.AddedSubstitutions)
                {
                    Substitution newSubstitution =
                        Substitution.CreateSubstitution(
                            addedSubstitution,
                            @event.SubstitutionGroupId,
                            team,
                            gameTime);

                    InsertGameAction(afterActionReference, newSubstitution);
                }
            }
            else
            {
                foreach (PlayerSubstitutionDto addedSubstitution in @event.AddedSubstitutions)
                {
                    Substitution newSubstitution =
                        Substitution.CreateSubstitution(
                            addedSubstitution,
                            @event.SubstitutionGroupId,
                            team,
                            gameTime);

                    AddGameAction(newSubstitution);
                }
            }
        }

        // Starting lineups are those of the nearest substitution before the previous primary
        // action, or the starting fives if there is none.
        Dictionary<TeamIdDto, long[]> playersOnCourt = GetPlayersOnCourt(previousPrimaryEvent.Id);

        // Despite the names, playersOnCourtTeam1 holds the edited team's players and
        // playersOnCourtTeam2 holds the opponent's. They are stored back under the same team ids
        // at the end.
        playersOnCourtTeam1 = playersOnCourt[@event.TeamId];
        playersOnCourtTeam2 = playersOnCourt[@event.TeamId.Opponent()];

        Substitution[] allActionsInGroup =
            _gameActions.OfType<Substitution>()
                .Where(s => s.GroupId == @event.SubstitutionGroupId)
                .ToArray();

        IEnumerable<Substitution> team1Subs = allActionsInGroup.Where(s => s.Team.Id == @event.TeamId);

        IEnumerable<Substitution> team2Subs = allActionsInGroup.Where(s => s.Team.Id == @event.TeamId.Opponent());

        // If the edit removed every substitution in the group, the group itself is dropped and no
        // lineup is stored for it.
        if (allActionsInGroup.Length == 0)
        {
            _substitutionGroups.Remove(@event.SubstitutionGroupId);
        }
        else
        {
            // Applies the team's substitutions in list order. For example, lineup [1,2,3,4,5] with
            // Out 3 then In 9 gives [1,2,4,5,9].
            foreach (Substitution substitutionTeam1 in team1Subs)
            {
                playersOnCourtTeam1 = GetPlayersOnCourtAfterSub(playersOnCourtTeam1, substitutionTeam1);
            }

            foreach (Substitution substitutionTeam2 in team2Subs)
            {
                playersOnCourtTeam2 = GetPlayersOnCourtAfterSub(playersOnCourtTeam2, substitutionTeam2);
            }

            SubstitutionGroup group = _substitutionGroups[@event.SubstitutionGroupId];
            group.SetPlayersOnCourt(@event.TeamId, playersOnCourtTeam1);
            group.SetPlayersOnCourt(@event.TeamId.Opponent(), playersOnCourtTeam2);
            // Groups marked legacy are rebuilt after this group's lineup is stored, because their
            // lineups can depend on this one.
            RecalculatePlayersOnCourtForLegacySubGroups();
        }
    }

    /// <summary>
    /// Returns a new array and never changes its input. A substitution with no player leaves the
    /// lineup unchanged. An In action appends the player. Any other action removes the first
    /// matching id, and does nothing if the player is absent.
    /// </summary>
    private long[] GetPlayersOnCourtAfterSub(IEnumerable<long> playersOnCourtBeforeSub, Substitution sub)
    {
        if (!sub.PlayerId.HasValue)
        {
            return playersOnCourtBeforeSub.ToArray();
        }

        List<long> playersOnCourtAfterSub = playersOnCourtBeforeSub.ToList();

        if (sub.Action == SubstitutionTypeDto.In)
        {
            playersOnCourtAfterSub.Add(sub.PlayerId.Value);
        }
        else
        {
            playersOnCourtAfterSub.Remove(sub.PlayerId.Value);
        }

        return playersOnCourtAfterSub.ToArray();
    }

    /// <summary>
    /// Walks backwards from gameActionId. Skip(1) drops the first element of that walk, so the
    /// lineup comes from the nearest earlier substitution's group, not from the given action. With
    /// no earlier substitution, both starting fives are returned as new arrays.
    /// </summary>
    private Dictionary<TeamIdDto, long[]> GetPlayersOnCourt(int gameActionId)
    {
        Substitution? substitutionEvent =
            _gameActions.ReverseEnumerateFrom(gameActionId)
                .Skip(1)
                .OfType<Substitution>()
                .FirstOrDefault();

        if (substitutionEvent == null) return new Dictionary<TeamIdDto, long[]>
        {
            { TeamIdDto.Team1, Team1.GetStartingFive().ToArray() },
            { TeamIdDto.Team2, Team2.GetStartingFive().ToArray() }
        };

        // Indexes the group by id, which assumes every substitution's GroupId still has an entry
        // in _substitutionGroups.
        SubstitutionGroup group = _substitutionGroups[substitutionEvent.GroupId];

        return new Dictionary<TeamIdDto, long[]>
        {
            { TeamIdDto.Team1, group.Team1PlayersOnCourt },
            { TeamIdDto.Team2, group.Team2PlayersOnCourt }
        };
    }

    /// <summary>
    /// Rebuilds the stored lineups of every legacy group by replaying its substitutions from the
    /// lineup in effect before its first substitution. GetPlayersOnCourt reads the stored lineups
    /// of earlier groups, so a group recalculated earlier in this loop feeds the groups that follow
    /// it.
    /// </summary>
    private void RecalculatePlayersOnCourtForLegacySubGroups()
    {
        SubstitutionGroup[] legacyGroups = _substitutionGroups.Where(s => s.IsLegacyGroup).ToArray();

        if (legacyGroups.Length == 0)
        {
            return;
        }

        foreach (SubstitutionGroup group in legacyGroups)
        {
            Substitution[] subs = _gameActions
                .OfType<Substitution>()
                .Where(s => s.GroupId == group.Id).ToArray();

            Substitution? firstActionInGroup = subs.FirstOrDefault();
            // A legacy group that no longer has any substitution actions is skipped and keeps
            // whatever lineup it had.
            if (firstActionInGroup == null) continue;

            Dictionary<TeamIdDto, long[]> playersOnCourt = GetPlayersOnCourt(firstActionInGroup.Id);

            long[] team1Players = playersOnCourt[TeamIdDto.Team1].ToArray();
            long[] team2Players = playersOnCourt[TeamIdDto.Team2].ToArray();


            // Both teams' substitutions are replayed in one pass in list order. Each one updates
            // only its own team's lineup.
            foreach (Substitution sub in subs)
            {
                if (sub.Team.Id == TeamIdDto.Team1) team1Players = GetPlayersOnCourtAfterSub(team1Players, sub);

                if (sub.Team.Id == TeamIdDto.Team2) team2Players = GetPlayersOnCourtAfterSub(team2Players, sub);
            }

            group.SetPlayersOnCourt(TeamIdDto.Team1, team1Players);
            group.SetPlayersOnCourt(TeamIdDto.Team2, team2Players);
        }

        // Team lineups are refreshed only when at least one legacy group exists. The early return
        // above skips this.
        SetLatestPlayersOnCourt();
    }

    private void RegisterTimeoutsHandlers()
    {
        EventDispatcher.Register<TimeoutRegisteredEventDto>(this, ApplyEvent);
        EventDispatcher.Register<TimeoutInsertedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<TimeoutEditedEventDto>(this, ApplyEvent);
    }

    /// <summary>
    /// Validates the timeout with the blood-rule and call-review flags both false, since a live
    /// registration cannot set them. The action time is taken from the current period.
    /// </summary>
    internal void RegisterTimeOut(ClockTime clockTime, ActionSubtypeDto timeoutType, TeamIdDto teamId)
    {
        ArgumentNullException.ThrowIfNull(clockTime);
        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(clockTime.GameTime);
        }

        CheckCanRegisterGameActions();

        Team? team = GetTeamOptional(teamId);

        TimeOut.ValidateTimeout(timeoutType, team, false, false, GameRules.AvailableTimeoutTypes);

        GameActionTimeInfoDto actionTime = CurrentPeriod!.GetActionTime(clockTime);

        PublishEvent(new TimeoutRegisteredEventDto(Id, NextActionNo(), actionTime, timeoutType, teamId));
        ValidatePreviousShotAndReboundRelation();
    }

    /// <summary>
    /// The team may be null, for example for a timeout not charged to a team. In that case no
    /// per-period counter is incremented.
    /// </summary>
    private void ApplyEvent(TimeoutRegisteredEventDto @event)
    {
        Team? team = GetTeamOptional(@event.TeamId);

        TimeOut timeOut = new(@event.GameActionId, @event.GameTime.ToDomain(), @event.TimeoutType, team);

        // The counter is that of the timeout's own period, taken from its game time, which matters
        // when the action falls in a period other than the current one.
        if (GameRuleset.ShouldIncreaseTimeouts() && timeOut.Team?.Id != null)
        {
            PeriodAggregate.Get(timeOut.Period).GetTeamInfo(timeOut.Team.Id).IncreaseTimeouts();
        }

        AddGameAction(timeOut);
    }

    /// <summary>
    /// The insert time is checked against the anchor action and order only when the ruleset
    /// requires game time. Otherwise any insert time is accepted at that point.
    /// </summary>
    internal void InsertTimeOut(GameActionRelativePosition position, InsertTime insertTime, ActionSubtypeDto timeoutType, TeamIdDto teamId, bool isBloodRule, bool isCallReview)
    {
        CheckCanInsertOrEditGameActions();

        if (insertTime == null)
        {
            throw new ArgumentNullException(nameof(insertTime));
        }

        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(insertTime.ClockTime.GameTime);
            ValidateInsertedActionTime(GetGameAction(position.GameActionId), position.Order, insertTime);
        }

        Team? team = GetTeamOptional(teamId);
        TimeOut.ValidateTimeout(timeoutType, team, isBloodRule, isCallReview, GameRules.AvailableTimeoutTypes);

        // The action number is reserved here, before the event is published, so the event carries
        // the id the new timeout will have.
        int actionId = NextActionNo();

        PublishEvent(new TimeoutInsertedEventDto(Id, actionId, position.ToDto(), insertTime.GetActionTime(), timeoutType, teamId, isBloodRule, isCallReview));
    }

    private void ApplyEvent(TimeoutInsertedEventDto @event)
    {
        Team? team = GetTeamOptional(@event.TeamId);

        TimeOut timeOut = new(@event.GameActionId, @event.GameTime.ToDomain(), @event.TimeoutType, team)
        {
            IsBloodRule = @event.IsBloodRule,
            IsCallReview = @event.IsCallReview
        };

        if (GameRuleset.ShouldIncreaseTimeouts() && timeOut.Team?.Id != null)
        {
            PeriodAggregate.Get(timeOut.Period).GetTeamInfo(timeOut.Team.Id).IncreaseTimeouts();
        }

        InsertGameAction(@event.Position.ToDomain(), timeOut);
    }

    /// <summary>
    /// Uses the existing timeout's period to build the new action time, so an edit cannot move a
    /// timeout into another period.
    /// </summary>
    internal void EditTimeOut(int timeoutId, ClockTime clockTime, ActionSubtypeDto timeoutType, TeamIdDto teamId, bool isBloodRule, bool isCallReview)
    {
        CheckCanInsertOrEditGameActions();

        if (clockTime == null)
        {
            throw new ArgumentNullException(nameof(clockTime));
        }

        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(clockTime.GameTime);
        }

        TimeOut timeOut = GetGameAction<TimeOut>(timeoutId);

        if (clockTime.GameTime.HasValue)
        {
            timeOut.ValidateGameClockTime(clockTime.GameTime.Value);
        }

        // The old in-game time is read before publishing, because applying the event overwrites
        // it. MoveGameActionsIfNeeded then compares it with the new time to reorder actions.
        TimeSpan? oldGameTime = timeOut.GameTime.InGameTime;

        Team? team = GetTeamOptional(teamId);

        TimeOut.ValidateTimeout(timeoutType, team, isBloodRule, isCallReview, GameRules.AvailableTimeoutTypes);

        PublishEvent(new TimeoutEditedEventDto(Id, timeoutId, timeOut.Period.GetActionTime(clockTime), timeoutType, teamId, isBloodRule, isCallReview));

        if (GameRuleset.Game.ActionsWithGameTimeAutomaticOrderingEnabled && oldGameTime.HasValue)
        {
            MoveGameActionsIfNeeded(oldGameTime.Value, [timeoutId]);
        }
    }

    /// <summary>
    /// When the team changes, one timeout is moved from the old team's counter to the new team's
    /// counter in the timeout's period. For example, A to B decrements A and increments B, while
    /// null to A only increments A.
    /// </summary>
    private void ApplyEvent(TimeoutEditedEventDto @event)
    {
        TimeOut timeout = GetGameAction<TimeOut>(@event.GameActionId);

        Team? team = GetTeamOptional(@event.TeamId);

        if (GameRuleset.ShouldIncreaseTimeouts() && team != timeout.Team)
        {
            PeriodInfo periodInfo = PeriodAggregate.Get(timeout.Period);

            if (timeout.Team?.Id != null)
            {
                periodInfo.GetTeamInfo(timeout.Team.Id).DecreaseTimeouts();
            }

            if (team?.Id != null)
            {
                periodInfo.GetTeamInfo(team.Id).IncreaseTimeouts();
            }
        }

        // The team is assigned only after the counters are adjusted, because the adjustment reads
        // the old team from timeout.Team.
        timeout.SetTeam(team);
        timeout.SetGameClockTime(@event.GameTime.GameTime);
        timeout.TimeoutType = @event.TimeoutType;
        timeout.IsBloodRule = @event.IsBloodRule;
        timeout.IsCallReview = @event.IsCallReview;
    }

    private void RegisterTurnoversHandlers()
    {
        EventDispatcher.Register<TurnoverRegisteredEventDto>(this, ApplyEvent);
        EventDispatcher.Register<TurnoverAllocatedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<TurnoverTypeAssignedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<TurnoverEditedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<TurnoverInsertedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<StealRegisteredEventDto>(this, ApplyEvent);
        EventDispatcher.Register<NoStealAssignedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<StealEditedEventDto>(this, ApplyEvent);
    }

    /// <summary>
    /// The referenced action must be a missed FieldGoal. The rebound and the turnover are both
    /// charged to the shooting team, share the same action time, and the turnover takes the shot's
    /// location.
    /// </summary>
    internal void RegisterShotClockViolationTurnover(ClockTime clockTime, int fieldGoalId)
    {
        CheckCanRegisterGameActions();

        ArgumentNullException.ThrowIfNull(clockTime);

        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(clockTime.GameTime);
        }

        if (_gameActions[fieldGoalId] is not FieldGoal fgEvent)
        {
            throw ErrorCode.FieldGoalForShotClockViolationIsNotFound.Exception(Resources.FieldGoalFor24SecondViolationIsNotFound);
        }

        if (fgEvent.Succeeded)
        {
            throw ErrorCode.CannotRegisterShotClockViolationForMadeShot.Exception(Resources.CannotRegister24SecondViolationForMadeShot);
        }

        GameActionTimeInfoDto actionTime = GetActionTime(clockTime);

        // A rebound is published only when the shot has none yet. Depending on the rules, it is
        // either an offensive rebound for the shooter's team, flagged as dead ball per the rules,
        // or an explicit no-rebound marker.
        if (GameRules.RegisterOffensiveReboundForShotClockViolation)
        {
            if (fgEvent.Rebound == null)
            {
                int reboundActionId = NextActionNo();

                PublishEvent(new
                    ReboundRegisteredEventDto(Id, reboundActionId, actionTime, fieldGoalId, fgEvent.Team.Id,
                        GameRules.IsDeadBallReboundAfterShotClockViolation));
            }
        }
        else
        {
            if (fgEvent.Rebound == null)
            {
                NoReboundAssignedEventDto @event = new NoReboundAssignedEventDto(Id, fieldGoalId);
                PublishEvent(@event);
            }
        }

        // With turnovers disabled only the rebound part is recorded. Possession is still
        // recalculated.
        if (GameRuleset.Turnover.IsTurnoverEnabled)
        {
            int actionId = NextActionNo();

            // The turnover is registered and then typed in two events that share the same action
            // number.
            PublishEvent(new
                TurnoverRegisteredEventDto(Id, actionId, actionTime, fgEvent.Team.Id, fgEvent.Location.ToDto()));

            PublishEvent(new
                TurnoverTypeAssignedEventDto(Id, actionId, ActionSubtypeDto.ShotClock));
        }

        ReCalculatePossession();
        ValidatePreviousShotAndReboundRelation();
    }

    internal void RegisterTurnover(ClockTime clockTime, TeamIdDto teamId, CourtLocation? location)
    {
        CheckIfTurnoverActionsAllowed();
        CheckCanRegisterTurnover();

        if (clockTime == null)
        {
            throw new ArgumentNullException(nameof(clockTime));
        }

        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(clockTime.GameTime);
        }

        if (IsTurnoverLocationRequired() && location == null)
        {
            ErrorCode.CannotRegisterTurnoverWithoutLocation.Throw(Resources.CannotRegisterTurnoverWithoutLocation);
        }

        // The returned team is not used. The call serves only to run whatever checks GetTeam makes
        // on teamId before the event is published.
        GetTeam(teamId);

        TurnoverRegisteredEventDto evt = new(Id, NextActionNo(), GetActionTime(clockTime), teamId, location?.ToDto());

        PublishEvent(evt);

        ReCalculatePossession();
        ValidatePreviousShotAndReboundRelation();
    }

    /// <summary>
    /// The cast to CourtRules throws if the turnover rules are of another type. When locations are
    /// supported, a missing license setting, or missing license options, counts as location
    /// required.
    /// </summary>
    private bool IsTurnoverLocationRequired()
    {
        if (!((CourtRules)GameRuleset.Turnover).IsCourtLocationSupported)
        {
            return false;
        }

        return _licenseOptions?.TurnoverLocationRequired ?? true;
    }

    private void CheckIfTurnoverActionsAllowed()
    {
        if (!GameRuleset.Turnover.IsTurnoverEnabled)
        {
            ErrorCode.GameActionNotSupported.Throw(Resources.TurnoverNotAllowed);
        }
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, registration fails when there is no current
    /// period, or when the period is not started and the ruleset requires a jump ball to start it.
    /// A period that is not started but needs no jump ball passes. A game clock must also exist.
    /// </summary>
    private void CheckCanRegisterTurnover()
    {
        CheckGameIsInGameState();

        if (CurrentPeriod == null || CurrentPeriodState != PeriodState.Started && GameRuleset.ShouldStartPeriodWithJumBall(CurrentPeriod))
        {
            ErrorCode.PeriodNotStarted.Throw(Resources.PeriodNotStarted);
        }

        if (GameClock == null)
        {
            ErrorCode.ClockNotStarted.Throw(Resources.ClockNotStarted);
        }
    }
}
