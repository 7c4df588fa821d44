/*
 * Runs a basketball fixture through its match lifecycle: pregame, start delays, jump ball setup
 * and recovery, match start, interruption, finishing, completion, cancellation and rescheduling,
 * plus participation actions. Each internal command checks the current MatchState or ruleset
 * flags, then publishes an event DTO, and the private ApplyEvent overload for that event type
 * changes the aggregate's state. Game-action numbers come from NextActionNo at command time, so
 * they are fixed inside each event. The finish, early-finish edit and completion events share
 * MatchStateFinishActionNo, so FinishMatch or FinishMatchEarly must run before the other two.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Participation;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.Basketball.Domain;

public sealed partial class Fixture : AggregateRoot<string>
{
    #region Start game (pregame)

    /// <summary>
    /// Only allowed in PreGame, so it can be called again before the match starts. It checks setup,
    /// publishes PregameStarted, and adds the period-one setup only once.
    /// </summary>
    internal void StartPregame()
    {
        if (MatchState != MatchState.PreGame)
            ErrorCode.CannotStartPregameInCurrentState.Throw(string.Format(Resources.CannotStartPregameInCurrentState, MatchState));

        // When the ruleset lets a partial starting five be declared during setup, the starting
        // five is checked here instead.
        if (GameRuleset.Game.Configuration.CanDeclarePartialStartingFiveDuringGameSetup)
            ValidateCurrentStartingFive();

        CheckIsGameSetupCompleted();
        PublishEvent(new PregameStartedEventDto(Id)); // even if pregame has started, we need to keep appending PregameStarted event to have it up-to-date in synchronized data.
        if (CurrentPeriod is not null) return; // if period one is not in the synchronized data yet, then proceed and add the event.
        // Period one uses the ruleset's period length and is never overtime; it takes its own
        // action number.
        PublishEvent(new PeriodSetupEventDto
        {
            ActionId = NextActionNo(),
            Period = new PeriodInfoDto(1, GameRules.PeriodLength, isOvertime: false),
        });
    }

    private void ApplyEvent(PregameStartedEventDto @event)
    {
        MatchState = MatchState.PreGame;
        // Starting pregame resets the game clock to zero, stopped, stamped with the event's UTC
        // time.
        GameClock = new ClockState(@event.UtcEventTime, TimeSpan.Zero, clockIsRunning: false);
    }

    #endregion

    #region Delay match

    /// <summary>
    /// Publishes a start delay only in PreGame, after checking that the delay's sign matches the
    /// reason.
    /// </summary>
    internal void DelayMatch(TimeSpan delay, MatchStartDelayReasonDto delayReason)
    {
        if (MatchState != MatchState.PreGame)
            ErrorCode.CannotDelayGameInCurrentState.Throw(string.Format(Resources.CannotDelayGameInCurrentState, MatchState));

        // Early delays must not be positive, and TeamLate or PreviousGame delays must not
        // be negative.
        if (delayReason == MatchStartDelayReasonDto.Early && delay > TimeSpan.Zero ||
            delayReason.In(MatchStartDelayReasonDto.TeamLate, MatchStartDelayReasonDto.PreviousGame) && delay < TimeSpan.Zero)
            throw ErrorCode.DelayTypeAndDelayPeriodAreMutuallyExclusive.Exception(Resources.DelayTypeAndDelayPeriodAreMutuallyExclusive);

        // A zero delay is rejected for every reason. For example, Early with +10 min fails, Early
        // with -10 min passes, TeamLate with -5 min fails, and TeamLate with +5 min passes.
        if (delay == TimeSpan.Zero)
            throw ErrorCode.DelayTypeAndDelayPeriodAreMutuallyExclusive.Exception(Resources.DelayTypeAndDelayPeriodAreMutuallyExclusive);

        PublishEvent(new MatchDelayedEventDto(Id, delay, delayReason));
    }

    private void ApplyEvent(MatchDelayedEventDto @event)
    {
        // Only the latest delay is stored, and the scheduled start is shifted by it. With a 15 min
        // delay the start moves 15 min later, and cancelling moves it back by those 15 min.
        _matchDelay = @event.Delay;
        _gameDetails = _gameDetails.ShiftStartTime(_matchDelay);
    }

    #endregion

    #region Cancel delay

    internal void CancelDelayMatch()
    {
        if (MatchState != MatchState.PreGame)
            ErrorCode.CannotCancelDelayInCurrentState.Throw(string.Format(Resources.CannotCancelDelayInCurrentState, MatchState));

        // With no stored delay there is nothing to undo, so no event is published.
        if (_matchDelay == TimeSpan.Zero)
            return; // other than the initial value, another 0 value would come form edit scenarios

        PublishEvent(new MatchDelayCanceledEventDto(Id));
    }

    private void ApplyEvent(MatchDelayCanceledEventDto @event)
    {
        // The start must be shifted back before the stored delay is cleared. In the reverse order
        // the shift would use zero and the start time would stay delayed.
        _gameDetails = _gameDetails.ShiftStartTime(-_matchDelay);
        _matchDelay = TimeSpan.Zero;
    }

    #endregion

    #region Jump ball

    /// <summary>
    /// Selecting jump-ball players is allowed in PreGame, or in any state when the ruleset starts
    /// overtime periods with a jump ball. Both players must be active on their teams.
    /// </summary>
    internal void SetupJumpBall(long team1PlayerId, long team2PlayerId)
    {
        if (MatchState != MatchState.PreGame && !GameRules.JumpBallStartsOvertimePeriods)
            ErrorCode.CannotSetupJumpBallNotInPregame.Throw(Resources.CannotSetupJumpBallNotInPregame);

        // Starting-five counts are enforced only before the game starts, not for overtime jump
        // balls.
        if (MatchState == MatchState.PreGame)
        {
            Team1.EnsureStartingFivesOnCount();
            Team2.EnsureStartingFivesOnCount();
        }

        Team1.CheckPlayerIsActive(team1PlayerId);
        Team2.CheckPlayerIsActive(team2PlayerId);

        PublishEvent(new PlayersForJumpBallSelectedEventDto(Id, team1PlayerId, team2PlayerId));
    }

    private void ApplyEvent(PlayersForJumpBallSelectedEventDto @event)
    {
        // The selected players are kept on each team so RegisterJumpBall can require them and a
        // later recovery can credit them.
        GetTeam(TeamIdDto.Team1).JumpBallPlayerId = @event.Team1PlayerId;
        GetTeam(TeamIdDto.Team2).JumpBallPlayerId = @event.Team2PlayerId;
    }

    /// <summary>
    /// Registers the jump ball that opens the game or, under the overtime rule, a pending overtime
    /// period. Any other non-pregame state throws.
    /// </summary>
    internal void RegisterJumpBall(DateTime actualTimeUtc)
    {
        if (MatchState != MatchState.PreGame)
        {
            if (GameRuleset.Game.JumpBallStartsOvertimePeriods && CurrentPeriod.IsOvertime)
            {
                if (CurrentPeriodState != PeriodState.Pending)
                    ErrorCode.CannotStartOvertimeWithJumpBallUnlessPeriodIsPending.Throw(Resources.CannotStartOvertimeWithJumpBallUnlessPeriodIsPending);
            }
            else
                ErrorCode.CannotStartGameUnlessInPregameState.Throw(Resources.CannotStartGameUnlessInPregameState);
        }

        // Both teams must have a jump-ball player selected first.
        if (!Team1.JumpBallPlayerId.HasValue || !Team2.JumpBallPlayerId.HasValue)
            ErrorCode.CannotStartGameBeforeJumballPlayersAreSet.Throw(Resources.CannotStartGameBeforeJumballPlayersAreSet);

        // Each ruleset flag is checked separately: one starts the match, the other starts the
        // current period, and both run when both are set.
        if (GameRuleset.Game.JumpBallStartsGame)
            StartMatch(actualTimeUtc);
        if (GameRuleset.Game.JumpBallStartsOvertimePeriods)
            StartPeriod(actualTimeUtc, CurrentPeriod.Length);
        // The action's game time is the full length of the current period, paired with the actual
        // UTC time passed in.
        var time = new GameActionTimeInfoDto(CurrentPeriod.ToDto(), CurrentPeriod.Length, actualTimeUtc);
        PublishEvent(new JumpBallRegisteredEventDto(Id, NextActionNo(), time));
    }

    /// <summary>
    /// When the clock is enabled it is stopped at zero, then started at the current period's
    /// length. The match-started event and period start come in between, and only when still in
    /// PreGame.
    /// </summary>
    public void StartMatch(DateTime actualTimeUtc)
    {
        if (GameRuleset.Game.Configuration.IsClockEnabled)
            StopClock(actualTimeUtc, TimeSpan.Zero, isFromClockDevice: false);

        if (MatchState == MatchState.PreGame)
        {
            PublishEvent(new MatchStartedEventDto{ ActionId = NextActionNo() });
            StartPeriod(actualTimeUtc, CurrentPeriod.Length);
        }

        if (GameRuleset.Game.Configuration.IsClockEnabled)
            StartClock(actualTimeUtc, CurrentPeriod.Length, isFromClockDevice: false);
    }

    /// <summary>
    /// Decides the winner of the most recent opening jump ball if possession is still undetermined.
    /// The arrow goes to the winner's opponent, and then possession is recalculated.
    /// </summary>
    internal void RegisterJumpBallRecovery(ClockTime clockTime, TeamIdDto winnerTeamId)
    {
        if (GameRuleset.Game.IsGameTimeRequired)
            ArgumentNullException.ThrowIfNull(clockTime.GameTime, $"{nameof(clockTime)}.GameTime");

        CheckCanRegisterGameActions();

        // Last throws if no InitialJumpBall has been recorded.
        var jumpBall = _gameActions.OfType<InitialJumpBall>().Last();

        // A jump ball that already yields possession is left unchanged, which makes repeat calls
        // harmless.
        var ballPossession = jumpBall.GetBallPossession();
        if (ballPossession is not null)
            return;

        var team = RecoverJumpBall(clockTime, winnerTeamId);
        PublishEvent(new PossessionArrowChangedEventDto(Id, clockTime.ActualTimeUtc, clockTime.GameTime, team.Opponent.Id));

        ReCalculatePossession();
    }

    /// <summary>
    /// Publishes the recovery of the latest InitialJumpBall for the given winner and returns the
    /// winning team for the arrow change.
    /// </summary>
    private Team RecoverJumpBall(ClockTime clockTime, TeamIdDto winnerTeamId)
    {
        if (GameRuleset.Game.IsGameTimeRequired)
            ArgumentNullException.ThrowIfNull(clockTime.GameTime, $"{nameof(clockTime)}.GameTime");

        var jumpBall = _gameActions.OfType<InitialJumpBall>().Last();
        var team = GetTeam(winnerTeamId);
        var gameTime = CurrentPeriod.GetActionTime(clockTime);
        // Two consecutive action numbers are reserved, won first and lost second. For example, if
        // the next number is 40, won is 40 and lost is 41.
        var jumpBallWonId = NextActionNo();
        var jumpBallLostId = NextActionNo();
        PublishEvent(new JumpBallRecoveredEventDto(Id, jumpBall.Id, gameTime, jumpBallWonId, jumpBallLostId, team.Id));
        return team;
    }

    private void ApplyEvent(JumpBallRecoveredEventDto @event)
    {
        var jumpBall = GetGameAction<InitialJumpBall>(@event.GameActionId);
        var gameTime = @event.GameTime.ToDomain();
        var winner = GetTeam(@event.WinnerTeamId);
        var loser = winner.Opponent;

        // The players are taken from each team's JumpBallPlayerId when the event is applied, so
        // the players must be selected before the recovery event.
        jumpBall.Won = new JumpBallWon(@event.JumpBallWonId, jumpBall, gameTime, winner, winner.JumpBallPlayerId);
        jumpBall.Lost = new JumpBallLost(@event.JumpBallLostId, jumpBall, gameTime, loser, loser.JumpBallPlayerId);

        // Add to the collection is essential for GetBallPossession()
        AddGameAction(jumpBall.Won);
        AddGameAction(jumpBall.Lost);
    }

    /// <summary>
    /// Edits an opening jump ball. If it was never resolved, it is recovered at its original time.
    /// Otherwise a JumpBallEdited event is published only when the players or winner differ.
    /// </summary>
    internal void EditJumpBall(int jumpBallId, long team1PlayerId, long team2PlayerId, TeamIdDto winnerTeamId)
    {
        var jumpBall = GetGameAction<InitialJumpBall>(jumpBallId);

        Team1.CheckPlayerIsActive(team1PlayerId);
        Team2.CheckPlayerIsActive(team2PlayerId);

        if (jumpBall.Won is null)
        {
            // Player selection is republished only when it changed, so the recovery that follows
            // credits the new players.
            if (Team1.JumpBallPlayerId != team1PlayerId || Team2.JumpBallPlayerId != team2PlayerId)
                PublishEvent(new PlayersForJumpBallSelectedEventDto(Id, team1PlayerId, team2PlayerId));
            RecoverJumpBall(new ClockTime(jumpBall.GameTime.InGameTime, jumpBall.GameTime.ActualTimeUtc), winnerTeamId);
            SwapPossessionArrowAfterJumpBallEdit(winnerTeamId, jumpBall.Period.Length);

            RecalculateNextFoulPossessionAndTurnover(jumpBall);
            ReCalculatePossessionAfterJumpBallEdit(jumpBall);
            return;
        }

        // Same players and same winner means nothing changed, so no event or recalculation
        // follows.
        if (Team1.JumpBallPlayerId == team1PlayerId &&
            Team2.JumpBallPlayerId == team2PlayerId &&
            jumpBall.Won.Team.Id == winnerTeamId)
            return;

        // Captured before publishing, because applying the edit moves Won to the new winner.
        var winnerBeforeEditId = jumpBall.Won.Team.Id;

        PublishEvent(new JumpBallEditedEventDto(Id, jumpBall.Id, team1PlayerId, team2PlayerId, winnerTeamId));

        // The arrow is swapped only when the winner actually changed.
        if (winnerBeforeEditId != winnerTeamId)
            SwapPossessionArrowAfterJumpBallEdit(winnerTeamId, jumpBall.Period.Length);

        RecalculateNextFoulPossessionAndTurnover(jumpBall);
        ReCalculatePossessionAfterJumpBallEdit(jumpBall);
    }

    private void ReCalculatePossessionAfterJumpBallEdit(InitialJumpBall jumpBall)
    {
        // Possession is recalculated only in period one or in a jump-ball overtime, only while
        // that period is started or ended, and only if the jump ball is still the last primary
        // action.
        if (CurrentPeriod.Number == 1 || (GameRules.JumpBallStartsOvertimePeriods && CurrentPeriod.IsOvertime))
        {
            if (CurrentPeriodState.In(PeriodState.Started, PeriodState.Ended) &&
                _gameActions.LastPrimary.Id == jumpBall.Id)
                ReCalculatePossession();
        }
    }

    /// <summary>
    /// After a jump-ball edit, gives the arrow to the new winner's opponent. This happens only when
    /// no JumpBallSituation has been recorded yet, limited to the current period number in a
    /// jump-ball overtime.
    /// </summary>
    private void SwapPossessionArrowAfterJumpBallEdit(TeamIdDto winnerTeamId, TimeSpan periodLength)
    {
        var jumpBallOrTurnoverList = _gameActions.OfType<JumpBallSituation>();
        if (GameRules.JumpBallStartsOvertimePeriods && CurrentPeriod.IsOvertime)
            jumpBallOrTurnoverList = jumpBallOrTurnoverList.Where(x => x is { Period.IsOvertime: true, Period.Number: var number } && number == CurrentPeriod.Number);

        if (CurrentPeriod.Number == 1 && !CurrentPeriod.IsOvertime ||
            GameRules.JumpBallStartsOvertimePeriods && CurrentPeriod.IsOvertime)
        {
            if (CurrentPeriodState.In(PeriodState.Started, PeriodState.Ended) && !jumpBallOrTurnoverList.Any())
            {
                // For example, if Team1 now wins the jump ball, the arrow goes to Team2.
                var newWinnerTeamId = winnerTeamId is TeamIdDto.Team1 ? TeamIdDto.Team2 : TeamIdDto.Team1;
                // The arrow change is stamped with the current synchronized UTC time and the
                // period length as game time.
                PublishEvent(new PossessionArrowChangedEventDto(Id, SynchronizedDateTime.GetUtcNow(), periodLength, newWinnerTeamId));
            }
        }
    }

    private void ApplyEvent(JumpBallEditedEventDto @event)
    {
        // The teams' players are updated before winner and loser are resolved, so the Won and Lost
        // player ids pick up the edited values.
        Team1.JumpBallPlayerId = @event.Team1PlayerId;
        Team2.JumpBallPlayerId = @event.Team2PlayerId;
        var winner = GetTeam(@event.WinnerTeamId);
        var loser = winner.Opponent;
        var jumpBall = GetGameAction<InitialJumpBall>(@event.GameActionId);
        jumpBall.Won.SetTeam(winner);
        jumpBall.Won.PlayerId = winner.JumpBallPlayerId;
        jumpBall.Lost.SetTeam(loser);
        jumpBall.Lost.PlayerId = loser.JumpBallPlayerId;
    }

    private void ApplyEvent(MatchStartedEventDto @event)
    {
        MatchState = MatchState.InGame;
    }

    #endregion Jump ball

    #region Interrupt game

    /// <summary>
    /// Publishes an interruption with its own action number. The period clock time is optional, and
    /// no state check is made here.
    /// </summary>
    internal void InterruptMatch(TimeSpan? periodClockTime, TimeSpan delay, MatchInterruptionReasonDto reason)
    {
        PublishEvent(new MatchInterruptedEventDto
        {
            ActionId = NextActionNo(),
            PeriodClockTime = periodClockTime,
            Delay = delay,
            InterruptionReason = reason,
        });
    }

    internal void FinishMatch()
    {
        PublishEvent(new MatchFinishedEventDto
        {
            ActionId = NextActionNo(),
        });
    }

    /// <summary>
    /// The finish action number is kept so later early-finish edits and completion refer to the
    /// same action.
    /// </summary>
    private void ApplyEvent(MatchFinishedEventDto @event)
    {
        MatchState = MatchState.Finished;
        MatchStateFinishActionNo = @event.ActionId;
    }

    #endregion Interrupt game

    #region Finish game early

    internal void FinishMatchEarly(ClockTime clockTime, string? reason)
    {
        // Game time for the early finish is resolved against the current period.
        var gameTime = PeriodAggregate.Current.Period.GetActionTime(clockTime);
        PublishEvent(new MatchEarlyFinishedEventDto
        {
            ActionId = NextActionNo(),
            GameTime = gameTime,
            Reason = reason,
        });
    }

    private void ApplyEvent(MatchEarlyFinishedEventDto @event)
    {
        MatchState = MatchState.Finished;
        MatchStateFinishActionNo = @event.ActionId;
        // The clock is set to the early finish's game time, or to zero when that has no game time.
        GameClock = ClockState.Set(SynchronizedDateTime.GetUtcNow(), @event.GameTime.GameTime ?? TimeSpan.Zero);
    }

    internal void EditEarlyFinishMatch(ClockTime clockTime, string? reason)
    {
        var gameTime = PeriodAggregate.Current.Period.GetActionTime(clockTime);
        // The edit reuses the stored finish action number instead of allocating a new one.
        PublishEvent(new MatchEarlyFinishEditedEventDto
        {
            ActionId = MatchStateFinishActionNo,
            GameTime = gameTime,
            Reason = reason,
        });
    }

    private void ApplyEvent(MatchEarlyFinishEditedEventDto @event)
    {
        // Only the clock changes on edit; MatchState and the finish action number are left as they
        // were.
        GameClock = ClockState.Set(SynchronizedDateTime.GetUtcNow(), @event.GameTime.GameTime ?? TimeSpan.Zero);
    }

    #endregion Finish game early

    #region Protest match result

    internal void ProtestMatchResult()
    {
        PublishEvent(new MatchResultProtestedEventDto(Id));
    }

    #endregion

    #region Complete game

    internal void CompleteMatch(int flaggedActionsCount)
    {
        // Completion refers back to the finish action rather than taking a new number, and carries
        // the flagged-actions count as given.
        PublishEvent(new MatchCompletedEventDto
        {
            ActionId = MatchStateFinishActionNo,
            FlaggedActionsCount = flaggedActionsCount,
        });
    }

    private void ApplyEvent(MatchCompletedEventDto @event)
    {
        MatchState = MatchState.Completed;
    }

    #endregion Complete game

    #region Cancel game

    /// <summary>
    /// Cancellation publishes with a new action number and no state check; applying it sets
    /// MatchState to Cancelled.
    /// </summary>
    internal void CancelMatch()
    {
        PublishEvent(new MatchCancelledEventDto
        {
            ActionId = NextActionNo(),
        });
    }

    private void ApplyEvent(MatchCancelledEventDto @event)
    {
        MatchState = MatchState.Cancelled;
    }

    #endregion Cancel game

    #region Reschedule game

    internal void RescheduleMatch()
    {
        PublishEvent(new MatchRescheduledEventDto(Id));
    }

    #endregion Reschedule game

    #region Participation

    /// <summary>
    /// Binds each of the five participation event types to its ApplyEvent overload on this fixture
    /// through EventDispatcher.
    /// </summary>
    private void RegisterParticipationHandlers()
    {
        EventDispatcher.Register<ParticipationRegisteredEventDto>(this, ApplyEvent);
        EventDispatcher.Register<ParticipationPlayerAssignedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<ParticipationPlayerUnassignedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<ParticipationEditedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<ParticipationInsertedEventDto>(this, ApplyEvent);
    }

    /// <summary>
    /// Registers a participation at the given clock time in the current period, after the
    /// substitution/participation check.
    /// </summary>
    internal void RegisterParticipation(string fixtureId, ClockTime clockTime)
    {
        if (GameRuleset.Game.IsGameTimeRequired)
            ArgumentNullException.ThrowIfNull(clockTime.GameTime, $"{nameof(clockTime)}.GameTime");

        CheckCanRegisterSubstitutionOrParticipation();
        PublishEvent(new ParticipationRegisteredEventDto
        {
            FixtureId = fixtureId,
            GameActionId = NextActionNo(),
            GameTime = CurrentPeriod.GetActionTime(clockTime),
        });
    }

    /// <summary>
    /// Inserts a participation relative to an existing game action. Each team's player list must
    /// pass the participation check, and the action gets a new number.
    /// </summary>
    internal void InsertParticipation(string fixtureId, long[] team1Participants, long[] team2Participants, GameActionRelativePosition position, InsertTime insertTime)
    {
        if (GameRuleset.Game.IsGameTimeRequired)
            ArgumentNullException.ThrowIfNull(insertTime.ClockTime.GameTime, $"{nameof(insertTime)}.{nameof(insertTime.ClockTime)}.GameTime");

        CheckCanRegisterSubstitutionOrParticipation();
        EnsureParticipationHasPlayers(team1Participants, team2Participants);
        var gameActionId = NextActionNo();

        PublishEvent(new ParticipationInsertedEventDto
        {
            FixtureId = fixtureId,
            GameActionId = gameActionId,
            Position = position.ToDto(),
            GameTime = insertTime.GetActionTime(),
            Team1Players = team1Participants,
            Team2Players = team2Participants,
        });
    }

    /// <summary>
    /// Edits keep the participation's own id. The time is resolved against the period the
    /// participation belongs to, not the current period.
    /// </summary>
    internal void EditParticipation(string fixtureId, int participationId, long[] team1Participants, long[] team2Participants, ClockTime clockTime)
    {
        if (GameRuleset.Game.IsGameTimeRequired)
            ArgumentNullException.ThrowIfNull(clockTime.GameTime, $"{nameof(clockTime)}.GameTime");

        EnsureParticipationHasPlayers(team1Participants, team2Participants);

        var gameActionTime = GetGameAction<Participation>(participationId)
            .Period.GetActionTime(clockTime);

        PublishEvent(new ParticipationEditedEventDto
        {
            FixtureId = fixtureId,
            GameActionId = participationId,
            GameTime = gameActionTime,
            Team1Players = team1Participants,
            Team2Players = team2Participants,
        });
    }

    #endregion Participation
}
