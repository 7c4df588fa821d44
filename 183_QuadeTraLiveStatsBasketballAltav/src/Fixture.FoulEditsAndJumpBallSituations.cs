/*
 * Edits fouls, links fouled players to fouls and registers and resolves jump ball situations for a
 * fixture. Public command methods validate their inputs, then publish events, and the private
 * ApplyEvent overloads change the stored game actions when those events are applied. Some commands
 * read state right after publishing, such as foul.FoulOn, which only
 * ApplyEvent(FoulOnRegisteredEvent) sets, so they expect a published event to be applied before
 * PublishEvent returns. After an edit, actions are reordered by game time, possession is
 * recalculated and dependent turnovers and free throws are updated. Two GetLastKnownPossession
 * overloads walk the actions backwards to find which team last held the ball.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Events;
using Resources = QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties.Resources;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Turnovers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
	internal partial class Fixture : AggregateRoot
	{
		#region Fouls

		/// <summary>
		/// Rebuilds a foul from its inserted event and puts it at the recorded position instead of
		/// appending it, so replaying inserted fouls restores the original order.
		/// </summary>
		private void ApplyEvent(FoulInsertedEvent @event)
		{
			Team team = GetTeam(@event.TeamId);
			GameTime gameTime = @event.GameTime.ToDomain();
			CourtLocation location = @event.Location.ToDomain();
			var gameAction = new Foul(@event.GameActionId, gameTime, team, location, false)
			{
				FoulType = @event.FoulType,
				PlayerId = @event.PlayerId,
				AwardedFreeThrowCount = @event.AwardedFreeThrowCount
			};
			InsertGameAction(@event.Position, gameAction);
		}

		/// <summary>
		/// All argument and player checks run before the first event is published, so a rejected
		/// edit leaves the fixture unchanged.
		/// </summary>
		public void EditFoul(int foulId, ClockTime clockTime, Events.CourtLocationInfo location, TeamId teamId, int? playerId, ActionSubtype foulType, int freeThrowCount, int? foulOnPlayerId)
		{
			CheckCanInsertOrEditGameActions();
			Guard.ArgumentNotNull(clockTime, "clockTime");
			ValidateFoulLocationByLicense(location);
			Foul.ValidateAwardedFreeThrowCount(freeThrowCount);
			Foul.ValidateFoulType(foulType, playerId.HasValue);
			Foul existingFoul = GetGameAction<Foul>(foulId);
			existingFoul.ValidateGameClockTime(clockTime.GameTime);
			// Keeps the foul's game time from before the edit so MoveGameActionIfNeeded can
			// compare it with the new time and reorder the action.
			TimeSpan gameTime = existingFoul.GameTime.InGameTime;
			Team team = GetTeam(teamId);
			if (playerId != null)
				team.CheckPlayerIsActive(playerId.Value);

			// The foul-on change is prepared here but published only after any FoulEditedEvent.
			Event actionEvent = null;

			if (foulOnPlayerId != null)
			{
				Foul.ValidateFoulTypeSupportsFoulOn(foulType);

				team.Opponent.CheckPlayerIsActive(foulOnPlayerId.Value);

				// An existing foul-on with a different player is edited; a foul with no foul-on
				// gets a new one with a fresh action number; an existing foul-on with the same
				// player produces no event.
				if (existingFoul.FoulOn != null && existingFoul.FoulOn.DoesPlayerDiffer(foulOnPlayerId))
					actionEvent = new FoulOnEditedEvent(Id, existingFoul.FoulOn.Id, foulOnPlayerId.Value);
				else
				{
					if (existingFoul.FoulOn == null)
						actionEvent = new FoulOnRegisteredEvent(Id, NextActionNo(), foulId, foulOnPlayerId.Value);
				}
			}
			else
			{
				// Passing no foulOnPlayerId removes any existing foul-on at once, before the foul
				// edit is published.
				if (existingFoul.FoulOn != null)
					PublishEvent(new GameActionRemovedEvent(Id, existingFoul.FoulOn.Id));
			}

			Events.GameActionTimeInfo actionTimeInfo = existingFoul.Period.GetActionTime(clockTime);

			// FoulEditedEvent is published only when one of the listed attributes changed; the
			// foul-on player is handled separately above.
			if (existingFoul.DoAttributesDiffer(teamId, actionTimeInfo.ToDomain(), playerId, location.ToDomain(), foulType, freeThrowCount))
			{
				var @event = new FoulEditedEvent(Id, foulId, actionTimeInfo, location, teamId, playerId, foulType, freeThrowCount);
				PublishEvent(@event);

				if (playerId != null)
					CheckPlayerOnCourt(existingFoul);
			}

			if (actionEvent != null)
				PublishEvent(actionEvent);

			// Runs for both edited and newly registered foul-ons, because either may now name a
			// player whose court status must be checked.
			if (existingFoul.FoulOn != null)
				CheckPlayerOnCourt(existingFoul.FoulOn);

			MoveGameActionIfNeeded(foulId, gameTime);

			// Runs after the move, so possession reflects the foul's new position before the
			// turnover state and the next action are checked.
			ReCalculatePossession();

			UpdateFoulTurnoverState(existingFoul);

			ValidateNextActionThatRequiresPossession(existingFoul, foulId);

			// Free throws belong to the foul through FoulId; a foul with none ends the edit here.
			var freethrows = gameActions.OfType<FreeThrow>().Where(f => f.FoulId == foulId).ToArray();

			if (!freethrows.Any())
				return;

			// Only the first free throw's team is compared, and every linked throw gets the same
			// result. Free throws shot by the team other than the fouling team are unflagged.
			// Example: a home foul with home free throws flags them all as InvalidFreeThrowTeam.
			if (freethrows[0].Team.Id != teamId)
				freethrows.ForEach(f => UnflagGameAction(f, GameActionFlag.InvalidFreeThrowTeam));
			else
				freethrows.ForEach(f => FlagGameAction(f, GameActionFlag.InvalidFreeThrowTeam));
		}

		/// <summary>
		/// An Offensive foul always needs a turnover. Other types in offensiveTurnoverFoulTypes
		/// need one only while the foul is in possession. Any other foul loses an existing
		/// turnover. A turnover is registered only when none exists, so repeated calls add no
		/// duplicates.
		/// </summary>
		private void UpdateFoulTurnoverState(Foul foul)
		{
			if(foul.FoulType == ActionSubtype.Offensive)
			{
				if (foul.Turnover == null)
				{
					PublishEvent(new OffensiveFoulTurnoverRegisteredEvent(Id, NextActionNo(), foul.Id));
				}
			}
			else if(foul.IsInPossession && foul.FoulType.In(offensiveTurnoverFoulTypes))
			{
				if (foul.Turnover == null)
				{
					PublishEvent(new OffensiveFoulTurnoverRegisteredEvent(Id, NextActionNo(), foul.Id));
				}
			}
			else if(foul.Turnover != null)
			{
				DeleteGameAction(foul.Turnover);
			}
		}

		/// <summary>
		/// Overwrites every editable attribute from the event, changed or not.
		/// </summary>
		private void ApplyEvent(FoulEditedEvent @event)
		{
			var action = GetGameAction<Foul>(@event.GameActionId);
			action.SetGameClockTime(@event.GameTime.GameTime);
			action.FoulType = @event.FoulType;
			action.Location = @event.Location.ToDomain();
			action.AwardedFreeThrowCount = @event.AwardedFreeThrowCount;
			action.SetTeam(GetTeam(@event.TeamId));
			action.PlayerId = @event.PlayerId;
		}

		/// <summary>
		/// Expects ApplyEvent(FoulOnRegisteredEvent) to have set foul.FoulOn by the time the court
		/// check runs.
		/// </summary>
		public void RegisterFoulOn(int foulId, int playerId)
		{
			CheckFoulCanBeRegistered();

			var foul = GetGameAction<Foul>(foulId);
			foul.CheckFoulOnCanBeAdded(playerId);

			int actionNo = NextActionNo();
			PublishEvent(new FoulOnRegisteredEvent(Id, actionNo, foulId, playerId));

			CheckPlayerOnCourt(foul.FoulOn);
		}

		private void ApplyEvent(FoulOnRegisteredEvent @event)
		{
			Foul foul = GetGameAction<Foul>(@event.FoulId);
			// The foul-on is linked both ways: it is stored on the foul and added as its own game
			// action under the event's action number.
			foul.FoulOn = new FoulOn(@event.GameActionId, foul, @event.PlayerId);
			AddGameAction(foul.FoulOn);
		}

		public void EditFoulOn(int foulOnId, int playerId)
		{
			CheckCanInsertOrEditGameActions();
			var foulOn = GetGameAction<FoulOn>(foulOnId);
			// A false result ends the edit without publishing any event.
			if (!foulOn.ValidatePlayerId(playerId))
				return;
			PublishEvent(new FoulOnEditedEvent(Id, foulOnId, playerId));

			CheckPlayerOnCourt(foulOn);
		}

		private void ApplyEvent(FoulOnEditedEvent @event)
		{
			var foulOn = GetGameAction<FoulOn>(@event.GameActionId);
			foulOn.PlayerId = @event.PlayerId;
		}

		#endregion

		private void CheckFoulCanBeRegistered()
		{
			// Throws unless the match is in PreGame or InGame and a current period exists.
			if (MatchState.NotIn(MatchState.PreGame, MatchState.InGame) || currentPeriod == null)
				EnumExtensions.Throw(ErrorCode.FoulCannotBeRegisteredIfMatchIsNotStartedOrIsNotInPreGamePhase, Resources.FoulCannotBeRegisteredIfMatchIsNotStartedOrIsNotInPreGamePhase);
		}

		private void ValidateFoulLocationByLicense(CourtLocation location)
		{
			if (IsFoulLocationRequired() && location == null)
				EnumExtensions.Throw(ErrorCode.CannotRegisterFoulWithoutLocation, Resources.CannotRegisterFoulWithoutLocation);
		}

		/// <summary>
		/// Same rule as the overload above, for the event-info location type used by EditFoul.
		/// </summary>
		private void ValidateFoulLocationByLicense(Events.CourtLocationInfo location)
		{
			if (IsFoulLocationRequired() && location == null)
				EnumExtensions.Throw(ErrorCode.CannotRegisterFoulWithoutLocation, Resources.CannotRegisterFoulWithoutLocation);
		}

		private bool IsFoulLocationRequired()
		{
			// A location is required only when license options exist, demand it, and the current
			// period has started, so fouls outside a started period may have no location.
			return licenseOptions != null && licenseOptions.FoulLocationRequired && currentPeriodState == PeriodState.Started;
		}

		#region Jump Ball Situations

		private void RegisterJumpBallSituationEventHandlers()
		{
			EventDispatcher.Register<JumpBallSituationRegisteredEvent>(this, ApplyEvent);
			EventDispatcher.Register<JumpBallSituationEditedEvent>(this, ApplyEvent);
		}

		/// <summary>
		/// The clock must be stopped. The jump ball takes its action number before any rebound, so
		/// the jump ball comes first.
		/// </summary>
		public void RegisterJumpBallSituation(DateTime actualTimeUtc, ActionSubtype reason)
		{
			JumpBallSituation.ValidateReason(reason);

			CheckGameIsInGameState();

			if (gameClock.IsRunning)
				throw EnumExtensions.Exception(ErrorCode.JumpBallSituationCannotBeRegisteredWhileClockIsRunning, Resources.JumpBallSituationCannotBeRegisteredWhileClockIsRunning);

			var gameTime = new Events.GameActionTimeInfo(currentPeriod.FromDomain(), new ClockTime(gameClock.RemainingTime, actualTimeUtc));

			var jumpBallSituationId = NextActionNo();

			ReboundRegisteredEvent reboundEvent = null;
			JumpBallSituationResolutionPlayerRequest jumpBallSituationResolutionPlayerRequest = null;

			// Read before anything is published, because the possession event below changes
			// ballPossession.
			var lastKnownPossesson = GetLastKnownPossession();

			var shot = gameActions.LastPrimary as Shot;
			if (reason == ActionSubtype.LodgedBall)
			{
				var fieldgoal = shot as FieldGoal;
				// A lodged ball after a missed field goal credits a rebound to the arrow team with
				// no player. It is published last, after the jump ball and possession events.
				if (fieldgoal != null && !fieldgoal.Succeeded)
				{
					reboundEvent = new ReboundRegisteredEvent(this.Id, actualTimeUtc, NextActionNo(), gameTime, fieldgoal.Id, this.possessionArrow, null);
				}
			}
			else if (reason == ActionSubtype.HeldBall || reason == ActionSubtype.OutOfBoundsLooseBall)
			{
				// The ball changes hands only when the arrow points away from the last possessing
				// team. In that case a request is built from the arrow team and its opponent,
				// which ResolveJumpBallSituationTurnover reads later. Example: arrow home and last
				// possession away gives a request; arrow home and possession home gives none.
				if (possessionArrow != lastKnownPossesson)
				{
					jumpBallSituationResolutionPlayerRequest = new JumpBallSituationResolutionPlayerRequest(TeamId.Unspecified, GetTeam(possessionArrow).Opponent.Id, possessionArrow);
				}
			}
			else if (reason == ActionSubtype.ContestedRebound || reason == ActionSubtype.OutOfBoundsRebound)
			{
				// After a missed shot, the request names the arrow team, which
				// ResolveJumpBallSituationRebound credits with the rebound.
				if (shot != null && !shot.Succeeded)
					jumpBallSituationResolutionPlayerRequest = new JumpBallSituationResolutionPlayerRequest(this.possessionArrow, TeamId.Unspecified, TeamId.Unspecified);
			}

			PublishEvent(new JumpBallSituationRegisteredEvent(Id, DateTime.UtcNow, jumpBallSituationId, gameTime, reason, this.possessionArrow, jumpBallSituationResolutionPlayerRequest));

			// Possession moves to the arrow team when it is unknown or differs from the last known
			// team.
			if (ballPossession == TeamId.Unspecified || this.possessionArrow != lastKnownPossesson)
			{
				PublishEvent(new BallPossessionChangedEvent(Id, DateTime.UtcNow, this.gameClock.RemainingTime, this.possessionArrow));
			}

			if (reboundEvent != null)
				PublishEvent(reboundEvent);
		}

		private void ApplyEvent(JumpBallSituationRegisteredEvent @event)
		{
			// Stores the arrow at apply time and sets swapPossessionArrow so the arrow is marked
			// to change sides.
			var jumpBallSituation = new JumpBallSituation(@event.GameActionId, @event.GameTime.ToDomain(), @event.Reason, @event.PlayerRequest, possessionArrow);
			swapPossessionArrow = true;

			AddGameAction(jumpBallSituation);
		}

		public void ResolveJumpBallSituationRebound(DateTime actualTimeUtc, int jumpBallSituationId, int? playerId)
		{
			CheckGameIsInGameState();

			var jumpBallSituation = GetGameAction<JumpBallSituation>(jumpBallSituationId);

			// Only the two rebound reasons can be resolved with a rebound.
			if (jumpBallSituation.Reason.NotIn(ActionSubtype.ContestedRebound, ActionSubtype.OutOfBoundsRebound))
			{
				throw EnumExtensions.Exception(ErrorCode.JumpBallSituationDoesNotSupportResolvingWithRebound, Resources.JumpBallSituationDoesNotSupportResolvingWithRebound);
			}

			var request = jumpBallSituation.PlayerResolutionRequest;
			if (playerId != null)
				GetTeam(request.ReboundTeamId).CheckPlayerIsActive(playerId.Value);

			// Takes the nearest shot found by walking backwards from the jump ball; it must be a
			// miss, or the rebound is rejected.
			Shot shot = gameActions.ReverseEnumerateFrom(jumpBallSituationId).OfType<Shot>().FirstOrDefault();

			if (shot == null || shot.Succeeded)
			{
				throw EnumExtensions.Exception(ErrorCode.JumpBallSituationDoesNotSupportResolvingWithRebound, Resources.JumpBallSituationDoesNotSupportResolvingWithRebound);
			}

			var gameTime = new Events.GameActionTimeInfo(currentPeriod.FromDomain(), new ClockTime(gameClock.RemainingTime, actualTimeUtc));
			PublishEvent(new ReboundRegisteredEvent(Id, actualTimeUtc, NextActionNo(), gameTime, shot.Id, request.ReboundTeamId, playerId));

			// Checks the shot and rebound pairing after the rebound is added.
			ValidateLastShotAndReboundRelation();
		}

		public void ResolveJumpBallSituationTurnover(DateTime actualTimeUtc, int jumpBallSituationId, int turnoverPlayerId, int stealPlayerId)
		{
			// Turnovers resolve only held-ball or loose-ball jump balls, and both players must be
			// active on the teams the stored request names.
			var jumpBallSituation = GetGameAction<JumpBallSituation>(jumpBallSituationId);

			if (jumpBallSituation.Reason.NotIn(ActionSubtype.HeldBall, ActionSubtype.OutOfBoundsLooseBall))
			{
				throw EnumExtensions.Exception(ErrorCode.JumpBallSituationDoesNotSupportResolvingWithTurnover, Resources.JumpBallSituationDoesNotSupportResolvingWithTurnover);
			}

			var request = jumpBallSituation.PlayerResolutionRequest;

			// Ensure players exist on the teams
			GetTeam(request.TurnoverTeamId).CheckPlayerIsActive(turnoverPlayerId); 
			GetTeam(request.StealTeamId).CheckPlayerIsActive(stealPlayerId); 

			var gameTime = new QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.GameActionTimeInfo(currentPeriod.FromDomain(), new ClockTime(gameClock.RemainingTime, actualTimeUtc));

			CheckCanRegisterGameActions();

			// The three turnover events share one action number: register it, set its type to
			// BallHandling, then allocate it to the player. The steal then takes its own number
			// and points to that turnover.
			var turnoverActionNo = NextActionNo();
			var @event = new TurnoverRegisteredEvent(Id, turnoverActionNo, gameTime, request.TurnoverTeamId, null);
			var @eventType = new TurnoverTypeAssignedEvent(Id, turnoverActionNo, ActionSubtype.BallHandling);
			var @event1 = new TurnoverAllocatedEvent(Id, turnoverActionNo, turnoverPlayerId);

			PublishEvents(@event, @eventType, @event1);

			int stealActionNo = NextActionNo();
			var @event2 = new StealRegisteredEvent(Id, stealActionNo, turnoverActionNo, stealPlayerId);
			PublishEvent(@event2);

			// The turnover and steal change who holds the ball, so possession is recalculated
			// afterwards.
			ReCalculatePossession();
		}

		public void EditJumpBallSituation(int jumpBallSituationId, ClockTime clockTime, ActionSubtype reason)
		{
			CheckCanInsertOrEditGameActions();

			var jumpBallSituation = GetGameAction<JumpBallSituation>(jumpBallSituationId);
			jumpBallSituation.ValidateGameClockTime(clockTime.GameTime);
			// Old game time, kept for reordering after the edit.
			TimeSpan gameTime = jumpBallSituation.GameTime.InGameTime;

			JumpBallSituation.ValidateReason(reason);

			var @event = new JumpBallSituationEditedEvent(Id, jumpBallSituationId, jumpBallSituation.Period.GetActionTime(clockTime), reason);
			PublishEvent(@event);

			MoveGameActionIfNeeded(jumpBallSituationId, gameTime);
		}

		private void ApplyEvent(JumpBallSituationEditedEvent @event)
		{
			var jumpBallSituation = GetGameAction<JumpBallSituation>(@event.GameActionId);
			jumpBallSituation.SetReason(@event.Reason);
			jumpBallSituation.SetGameClockTime(@event.GameTime.GameTime);
		}

		#endregion

		/// <summary>
		/// Determines the team that last had ball possession
		/// </summary>
		private TeamId GetLastKnownPossession()
		{
			// Uses the current ballPossession when known. Otherwise it returns the latest action,
			// in any period, that reports a possession, or Unspecified if none does.
			if (ballPossession != TeamId.Unspecified)
			{
				return ballPossession;
			}
			else
			{
				foreach (var item in gameActions.ReverseEnumerate())
				{
					var pos = item.GetBallPosession().GetValueOrDefault(TeamId.Unspecified);
					if (pos != TeamId.Unspecified)
					{
						return pos;
					}
				}
			}

			return TeamId.Unspecified;
		}

		/// <summary>
		/// Tries to determine the team that last had ball possession within the same period, where fromAction and skipCount should be
		/// the id of the jump ball and 1 respectively.
		/// </summary>
		/// <remarks>
		/// You should only use fromAction and skipCount for jump balls
		/// </remarks>
		/// <param name="fromAction">game action to start the lookup. use when invoking a jump ball</param>
		/// <param name="skipCount">skip count of action to lookup. use when invoking a jump ball</param>
		private TeamId GetLastKnownPossession(int fromAction, int skipCount = 1)
		{
			// An unknown fromAction gives Unspecified.
			GameAction jbs;

			if (!gameActions.TryGetItem(fromAction, out jbs))
			{
				return TeamId.Unspecified;
			}

			var jumpBallPeriod = jbs.Period;

			// The backward walk skips to fromAction and then skips skipCount more actions, so with
			// skipCount 1 the jump ball itself is excluded. Reaching an action from another period
			// stops the search with Unspecified.
			foreach (var item in gameActions.ReverseEnumerate()
										.SkipWhile(a => a.Id != fromAction)
										.Skip(skipCount))
			{
				if (item.Period.CompareTo(jumpBallPeriod) != 0)
					return TeamId.Unspecified;

				var pos = item.GetBallPosession().GetValueOrDefault(TeamId.Unspecified);
				// A shot that reports no possession falls back to its rebound's team. Example: a
				// missed shot rebounded by away yields away.
				if (pos == TeamId.Unspecified && item is Shot)
				{
					Shot shot = item as Shot;
					if (shot.Rebound != null) pos = shot.Rebound.Team.Id;
				}


				if (pos != TeamId.Unspecified)
				{
					return pos;
				}
			}

			return TeamId.Unspecified;
		}
	}
}
