/*
 * Records turnovers and the steals attached to them, and holds the state guards and setup
 * validators that the rest of the aggregate uses. Each public command first checks the match and
 * period state and its arguments, then publishes an event, and the matching private ApplyEvent
 * overload changes the in-memory game actions. Commands read state back right after PublishEvent
 * (for example, InsertTurnover looks up the turnover it has just inserted), so they depend on the
 * apply step having already run. Follow-up work such as possession recalculation, on-court checks
 * and shot qualifier updates happens after the events are published, so it sees the updated
 * actions.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain {
    partial class Fixture : AggregateRoot {

		#region Turnover
		/// <summary>
		/// Live registration: needs a started game, a started period and a running clock. The
		/// action number and time come from the live sequence, not from a chosen position.
		/// </summary>
		public void RegisterTurnover(ClockTime clockTime, TeamId teamId, CourtLocation location) {
			CheckCanRegisterGameActions();
			Guard.ArgumentNotNull(clockTime, nameof(clockTime));
			// A null licenseOptions does not match the pattern, so a location is required only
			// when a license explicitly sets TurnoverLocationRequired.
			if (this.licenseOptions is {TurnoverLocationRequired: true} 
			    && location == null) {
				ErrorCode.CannotRegisterTurnoverWithoutLocation.Throw(Resources.CannotRegisterTurnoverWithoutLocation);
			}

			// The returned team is not used; the call runs only for the checks GetTeam makes,
			// before any event is published.
			GetTeam(teamId);

			var actionRegistered = new TurnoverRegisteredEvent(
				Id,
				NextActionNo(),
				GetActionTime(clockTime),
				teamId,
				location.FromDomain());
			PublishEvent(actionRegistered);
			
			// Possession is recalculated before the relation check so that the check sees the
			// possession as it is after this turnover.
			ReCalculatePossession();
			ValidateActionAndBallPossessionRelation(teamId, actionRegistered.GameActionId, true);
			ValidateLastShotAndReboundRelation();
		}
		
		
		private void ApplyEvent(TurnoverRegisteredEvent @event) {
			var time = @event.GameTime.ToDomain();
			var team = GetTeam(@event.TeamId);
			var location = @event.Location.ToDomain();
			var action = new UserTurnover(@event.GameActionId, time, team, location);
			AddGameAction(action);
		}
		
		/// <summary>
		/// GetGameAction is typed to the base Turnover, so a player can be allocated to any kind of
		/// turnover, not only a UserTurnover.
		/// </summary>
		public void AllocateTurnover(int turnoverId, int? playerId) {
			CheckCanRegisterGameActions();

			var turnover = GetGameAction<Turnover>(turnoverId);
			
			// When ValidatePlayerId returns false, the method returns without publishing an event
			// and without raising an error.
			if (!turnover.ValidatePlayerId(playerId)) {
				return;
			}
			var allocateTurnover = new TurnoverAllocatedEvent(Id, turnoverId, playerId);
			PublishEvent(allocateTurnover);
			// Runs after publishing, so it checks the newly applied PlayerId.
			CheckPlayerOnCourt(turnover);
		}
		
		private void ApplyEvent(TurnoverAllocatedEvent @event) => 
			GetGameAction<Turnover>(@event.GameActionId).PlayerId = @event.PlayerId;
		
		public void AssignTurnoverType(int turnoverId, ActionSubtype turnoverType) {
			CheckCanRegisterGameActions();

			// Unlike allocation, a type can only be assigned to a UserTurnover.
			var turnover = GetGameAction<UserTurnover>(turnoverId);

			if (!turnover.ValidateTurnoverType(turnoverType)) {
				return;
			}
			var assignTurnover = new TurnoverTypeAssignedEvent(Id, turnoverId, turnoverType);
			PublishEvent(assignTurnover);
				
			ValidateLastShotAndReboundRelation();
		}
		
		private void ApplyEvent(TurnoverTypeAssignedEvent @event) => 
			GetGameAction<UserTurnover>(@event.GameActionId).TurnoverType = @event.TurnoverType;
		
		/// <summary>
		/// Retroactive insertion: unlike RegisterTurnover, this is allowed in any state past
		/// PreGame once setup is complete. Players are checked for being active, not for being on
		/// court, before any event is published.
		/// </summary>
		public void InsertTurnover(GameActionRelativePosition position, ClockTime clockTime, TeamId teamId, int? playerId,
			CourtLocationInfo location, ActionSubtype turnoverType, int? stealPlayerId) {
			CheckCanInsertOrEditGameActions();
			Guard.ArgumentNotNull(clockTime, nameof(clockTime));
			var target = GetGameAction(position.GameActionId);
			var team = GetTeam(teamId);

			if (playerId.HasValue) {
				team.CheckPlayerIsActive(playerId.Value);
			}

			ValidateInsertedActionTime(target, position.Order, clockTime);
			
			// Static check of the type against whether a player is given; the instance method of
			// the same name is used in AssignTurnoverType.
			QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions.UserTurnover.ValidateTurnoverType(turnoverType, playerId.HasValue);

			if (stealPlayerId != null) {
				team.Opponent.CheckPlayerIsActive(stealPlayerId.Value);
			}

			// The number is taken once and used both as the event's action id and as the key for
			// reading the inserted turnover back.
			var turnoverGameActionOrder = NextActionNo();
			PublishEvent(new TurnoverInsertedEvent(
				Id,
				turnoverGameActionOrder,
				position,
				target.Period.GetActionTime(clockTime),
				teamId,
				playerId,
				location,
				turnoverType));
			var turnover = GetGameAction<UserTurnover>(turnoverGameActionOrder);
			CheckPlayerOnCourt(turnover);
			if (stealPlayerId != null) {
				// The steal gets the next number after the turnover and is linked to it by the
				// turnover's number.
				var stealGameActionOrder = NextActionNo();
				PublishEvent(new StealRegisteredEvent(
					Id,
					stealGameActionOrder,
					turnoverGameActionOrder,
					stealPlayerId.Value));
				CheckPlayerOnCourt(turnover.Steal);
			}

			UpdateQualifiersForFollowingShot(turnoverGameActionOrder);
			ValidateInsertedActionAndBallPossessionRelation(target, position, turnoverGameActionOrder, teamId, true);
		}
		
		/// <summary>
		/// PlayerId and TurnoverType are set before InsertGameAction, so the action is complete
		/// when it enters the list at the requested position.
		/// </summary>
		private void ApplyEvent(TurnoverInsertedEvent @event) {
			var action = new UserTurnover(
				@event.GameActionId,
				@event.GameTime.ToDomain(),
				GetTeam(@event.TeamId),
				@event.Location.ToDomain());
			action.PlayerId = @event.PlayerId;
			action.TurnoverType = @event.TurnoverType;
			InsertGameAction(@event.Position, action);
		}

		/// <summary>
		/// Edits the turnover and reconciles its steal in a single call. Only the parts that
		/// changed produce events.
		/// </summary>
		public void EditTurnover(int turnoverId, ClockTime clockTime, TeamId teamId, int? playerId, CourtLocationInfo location,
			ActionSubtype turnoverType, int? stealPlayerId) {
			CheckCanInsertOrEditGameActions();
			Guard.ArgumentNotNull(clockTime, nameof(clockTime));
			
			var team = GetTeam(teamId);

			if (playerId.HasValue) {
				team.CheckPlayerIsActive(playerId.Value);
			}

			QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions.UserTurnover.ValidateTurnoverType(turnoverType, playerId.HasValue);

			var turnover = GetGameAction<UserTurnover>(turnoverId);
			turnover.ValidateGameClockTime(clockTime.GameTime);
			// Captured before any edit is applied, so MoveGameActionIfNeeded can compare the old
			// time with the new one.
			var originalTurnoverTime = turnover.GameTime.InGameTime;

			// A steal add or change is built here but published only after the turnover edit,
			// while a steal removal is published at once. When a steal already exists and
			// DoesPlayerDiffer is false, no steal event is made.
			Event stealEvent = null;
			if (stealPlayerId.HasValue) {
				// Asking for a steal on a turnover type that does not support one fails here,
				// before any event is published.
				UserTurnover.ValidateTurnoverTypeSupportsSteal(turnoverType);
				team.Opponent.CheckPlayerIsActive(stealPlayerId.Value);
				if (turnover.Steal != null && turnover.Steal.DoesPlayerDiffer(stealPlayerId.Value)) {
					stealEvent = new StealEditedEvent(Id, turnover.Steal.Id, stealPlayerId.Value);
				} else if (turnover.Steal == null) {
					stealEvent = new StealRegisteredEvent(Id, NextActionNo(), turnoverId, stealPlayerId.Value);
				}
			} else if (turnover.Steal != null) {
				PublishEvent(new GameActionRemovedEvent(Id, turnover.Steal.Id));
			}

			GameActionTimeInfo time = turnover.Period.GetActionTime(clockTime);
			// No TurnoverEditedEvent is published, and no on-court check is made, when all five
			// attributes match the current ones.
			if (turnover.DoAttributesDiffer(teamId, time.ToDomain(), playerId, location.ToDomain(), turnoverType)) {
				var @event = new TurnoverEditedEvent(Id, turnoverId, time, teamId, playerId, location, turnoverType);
				PublishEvent(@event);
				CheckPlayerOnCourt(turnover);
			}

			if (stealEvent != null) {
				PublishEvent(stealEvent);
			}

			// Reads the steal as it is after all events, so a newly registered or edited steal is
			// checked, and a removed one is skipped if the removal cleared it.
			if (turnover.Steal != null) {
				CheckPlayerOnCourt(turnover.Steal);
			}

			// Order matters: the action is moved by its new time first, then possession is
			// validated and recalculated, then the following shot's qualifiers are refreshed.
			MoveGameActionIfNeeded(turnoverId, originalTurnoverTime);
			ValidateSelfAndNextPossessionDependantAction(turnover, teamId, true);
			ReCalculatePossession();
			UpdateQualifiersForFollowingShot(turnoverId);
		}
		
		private void ApplyEvent(TurnoverEditedEvent @event) {
			var turnover = GetGameAction<UserTurnover>(@event.GameActionId);
			turnover.SetTeam(GetTeam(@event.TeamId));
			turnover.PlayerId = @event.PlayerId;
			// Only the GameTime part of the event's time is applied to the turnover.
			turnover.SetGameClockTime(@event.GameTime.GameTime);
			turnover.Location = @event.Location.ToDomain();
			turnover.TurnoverType = @event.TurnoverType;
		}

		#endregion
		
		#region Steal

		public void RegisterSteal(int turnoverId, int playerId) {
			CheckCanRegisterGameActions();
			
			var turnover = GetGameAction<UserTurnover>(turnoverId);
			turnover.CheckStealCanBeAdded(playerId);

			var gameActionId = NextActionNo();
			PublishEvent(new StealRegisteredEvent(Id, gameActionId, turnoverId, playerId));
			CheckPlayerOnCourt(turnover.Steal);
		}
		
		private void ApplyEvent(StealRegisteredEvent @event) {
			var turnover = GetGameAction<UserTurnover>(@event.TurnoverId);
			// The steal keeps a reference to its turnover, is stored on it, and is also added as a
			// game action of its own, so it can be looked up by its id in EditSteal.
			turnover.Steal = new Steal(@event.GameActionId, turnover) { PlayerId = @event.PlayerId };
			AddGameAction(turnover.Steal);
		}

		public void EditSteal(int stealId, int playerId) {
			CheckCanInsertOrEditGameActions();

			var steal = GetGameAction<Steal>(stealId);
			if (!steal.ValidatePlayerId(playerId)) {
				return;
			}
			PublishEvent(new StealEditedEvent(Id, stealId, playerId));
			CheckPlayerOnCourt(steal);
		}
		
		private void ApplyEvent(StealEditedEvent @event) => 
			GetGameAction<Steal>(@event.GameActionId).PlayerId = @event.PlayerId;
		
		#endregion

		/// <summary>
		/// Setup can be changed only before the match starts; every other MatchState throws.
		/// </summary>
		private void CheckCanUpdateSetupInfo() {
			if (MatchState != MatchState.NotStarted) {
				ErrorCode.CannotUpdateGameSetupAfterGameHasBeenStarted.Throw(Resources.CannotUpdateGameSetupAfterGameHasBeenStarted);
			}
		}
		
		/// <summary>
		/// All three conditions must hold: InGame, a current period in the Started state, and a
		/// non-null game clock.
		/// </summary>
		private void CheckCanRegisterGameActions() {
			CheckGameIsInGameState();

			if (currentPeriod == null || currentPeriodState != PeriodState.Started) {
				ErrorCode.PeriodNotStarted.Throw(Resources.PeriodNotStarted);
			}

			if (gameClock == null) {
				ErrorCode.ClockNotStarted.Throw(Resources.ClockNotStarted);
			}
		}

		/// <summary>
		/// Looser than action registration: substitutions are accepted in any period state other
		/// than Confirmed, and no clock is needed.
		/// </summary>
		private void CheckCanRegisterSubstitution() {
			CheckGameIsInGameState();

			if (currentPeriod == null || currentPeriodState == PeriodState.Confirmed) {
				ErrorCode.PeriodIsConfirmed.Throw(Resources.PeriodIsConfirmed);
			}
		}

		/// <summary>
		/// Allowed once setup is complete and the match is past NotStarted and PreGame.
		/// </summary>
		private void CheckCanInsertOrEditGameActions() {
			CheckIsGameSetupCompleted();

			if (MatchState.In(MatchState.NotStarted, MatchState.PreGame)) {
				throw ErrorCode.CannotEditOrInsertActionInPreGame.Exception(Resources.CannotEditOrInsertActionInPreGame);
			}
		}
		
		/// <summary>
		/// Positions are relative to primary actions only: a target that has a parent is rejected.
		/// </summary>
		private void ValidateInsertedActionTime(GameAction target, RelativeOrder relativeOrder,
			ClockTime clockTime) {
			if (target.GetParent() != null) {
				throw ErrorCode.PrimaryActionMustBeSpecifiedToSpecifyPositionForInsertedAction.Exception(Resources
					.PrimaryActionMustBeSpecifiedToSpecifyPositionForInsertedAction);
			}

			GameAction otherPreviousPrimaryAction;
			if (relativeOrder == RelativeOrder.Before) {
				otherPreviousPrimaryAction = gameActions.Previous(target);
				target.ValidateInsertBeforeTime(clockTime, otherPreviousPrimaryAction);
			}
			else {
				// When there is no next primary action (inserting after the last one), no time
				// check against a later action is made.
				var otherNextPrimaryAction = gameActions.NextPrimary(target);

				if (otherNextPrimaryAction != null) {
					target.ValidateInsertAfterTime(clockTime, otherNextPrimaryAction);

					var otherActionIsInOtherPeriod = otherNextPrimaryAction.Period != currentPeriod;
					// Example: the target is the last action of the current, still Started period,
					// and the next primary action belongs to another period. Inserting after the
					// target is then refused until the current period has Ended.
					if (target.Period == currentPeriod && otherActionIsInOtherPeriod && currentPeriodState != PeriodState.Ended) {
						throw ErrorCode.CannotInsertGameActionAfterLastBeforePeriodIsEnded.Exception(Resources
							.CannotInsertGameActionAfterLastBeforePeriodIsEnded);
					}
				}
			}
		}

		private void CheckGameIsInGameState() {
			if (MatchState != MatchState.InGame) {
				ErrorCode.NotInGameState.Throw(Resources.NotInGameState);
			}
		}

		private void CheckIsGameSetupCompleted() {
			if (!IsGameSetupCompleted) {
				ErrorCode.SetupIsNotFinished.Throw(Resources.SetupIsNotFinished);
			}
		}
		
		/// <summary>
		/// Passes for Started; Pending, Ended and Confirmed throw.
		/// </summary>
		private void CheckPeriodIsInProgress() {
			CheckGameIsInGameState();
			switch (currentPeriodState)
			{
				case PeriodState.Pending:
					ErrorCode.PeriodNotStarted.Throw(Resources.PeriodNotStarted);
					break;
				case PeriodState.Ended:
				case PeriodState.Confirmed:
					ErrorCode.PeriodIsFinished.Throw(Resources.PeriodIsFinished);
					break;
			}
		}
		
		/// <summary>
		/// Passes only for Ended, among the states listed: Pending, Started and Confirmed each
		/// throw their own error.
		/// </summary>
		private void CheckPeriodIsFinished() {
			CheckGameIsInGameState();
			switch (currentPeriodState)
			{
				case PeriodState.Pending:
					ErrorCode.PeriodNotStarted.Throw(Resources.PeriodNotStarted);
					break;
				case PeriodState.Started:
					ErrorCode.PeriodIsNotFinished.Throw(Resources.PeriodIsNotFinished);
					break;
				case PeriodState.Confirmed:
					ErrorCode.PeriodIsAlreadyConfirmed.Throw(Resources.PeriodIsAlreadyConfirmed);
					break;
			}
		}
		
		/// <summary>
		/// A null array is accepted as "no officials". Deleted entries are ignored in every count
		/// below.
		/// </summary>
		private void ValidateOfficials(Official[] officials) {
			if (officials == null) {
				return;
			}
			
			var referees = officials
				.Where(o => !o.IsDeleted && o.OfficialType == OfficialType.Referee)
				.Count();
			// Limits: at most one referee, two umpires and one commissioner.
			if (referees > 1) {
				ErrorCode.CannotHaveMoreThanOneReferee.Throw(Resources.CannotHaveMoreThanOneReferee);
			}
			
			var umpires = officials
				.Where(o => !o.IsDeleted && o.OfficialType == OfficialType.Umpire)
				.Count();
			if (umpires > 2) {
				ErrorCode.CannotHaveMoreThanTwoUmpires.Throw(Resources.CannotHaveMoreThanTwoUmpires);
			}
			
			var commissioners = officials
				.Where(o => !o.IsDeleted && o.OfficialType == OfficialType.Commissioner)
				.Count();
			if (commissioners > 1) {
				ErrorCode.CannotHaveMoreThanOneCommissioner.Throw(Resources.CannotHaveMoreThanOneCommissioner);
			}
			
			// Empty or null shirt numbers are skipped, so only real duplicates are reported.
			// Example: two officials wearing "7" and two wearing "12" produce the message list "7,
			// 12".
			var shirtNumbers = officials
				.Where(o => !o.IsDeleted && !string.IsNullOrEmpty(o.ShirtNumber))
				.GroupBy(p => p.ShirtNumber)
				.Where(g => g.Count() > 1)
				.Select(g => g.Key)
				.ToArray();
			if (shirtNumbers == null || shirtNumbers.Length == 0) {
				return;
			}
			
			var shirtNumbersString = string.Join(", ", shirtNumbers);
			ErrorCode.DuplicatingOfficialsShirtNumbers.Throw(
				string.Format(Resources.DuplicatingOfficialsShirtNumbers, shirtNumbersString));
		}

		/// <summary>
		/// Returns false with a zero limit when the match or period is over or not yet started.
		/// PreGame allows up to 60 minutes and InGame up to the current period's length; any other
		/// MatchState throws NotSupportedException.
		/// </summary>
		private bool CanUpdateGameClock(out TimeSpan limit) {
			if (MatchState.In(MatchState.NotStarted, MatchState.Cancelled, MatchState.Finished, MatchState.Completed) ||
			    currentPeriodState.In(PeriodState.Ended, PeriodState.Confirmed)) {
				limit = default(TimeSpan);
				return false;
			}
			
			if (MatchState.In(MatchState.PreGame, MatchState.InGame)) {
				limit = MatchState == MatchState.PreGame ? MaxPreGameClock : currentPeriod.Length;
				return true;
			}
			throw new NotSupportedException(string.Format(Resources.MatchStateNotSupported, MatchState));
		}
		
		private void ValidateRemainingGameTime(TimeSpan remainingTime, TimeSpan limit) {
			// Both bounds are inclusive. With a 10-minute limit, values from 0 to 600000 ms pass,
			// and the error message reports 600000.
			if (remainingTime < TimeSpan.Zero || remainingTime > limit) {
				ErrorCode.ClockAdjustmentIsNotValid.Throw(string.Format(Resources.ClockAdjustmentIsNotValid, limit.TotalMilliseconds));
			}
		}
		
		/// <summary>
		/// Only one rule set is accepted: 4 periods of 10 minutes with 5-minute overtime. Any other
		/// value throws.
		/// </summary>
		private void ValidateUpdatedGameRules(GameRules rules) {
			if (rules.NumberOfPeriods != 4) {
				ErrorCode.InvalidNumberOfPeriods.Throw(Resources.InvalidNumberOfPeriods);
			}
			if (rules.PeriodLength != TimeSpan.FromMinutes(10)) {
				ErrorCode.InvalidPeriodLength.Throw(Resources.InvalidPeriodLength);
			}
			if (rules.OverTimePeriodLength != TimeSpan.FromMinutes(5)) {
				ErrorCode.InvalidOtPeriodLength.Throw(Resources.InvalidOtPeriodLength);
			}
		}

		private static readonly TimeSpan MaxPreGameClock = TimeSpan.FromMinutes(60);
		private static readonly TimeSpan MaxFastBreakDuration = TimeSpan.FromSeconds(8);

		private static ActionSubtype[] offensiveTurnoverFoulTypes = new[] {
			ActionSubtype.Offensive,
			ActionSubtype.Technical,
			ActionSubtype.Disqualifying,
			ActionSubtype.CoachTechnical,
			ActionSubtype.BenchTechnical,
			ActionSubtype.CoachDisqualifying,
			ActionSubtype.Unsportsmanlike
		};
    }
}
