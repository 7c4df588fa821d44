/*
 * Keeps the fixture's ordered list of game actions and their flags consistent as fouls are
 * registered, allocated, typed, awarded and inserted. Public commands validate their input and
 * then publish events through EventDispatcher, and the ApplyEvent overloads registered in
 * RegisterFoulHandlers mutate the action list. After a change, helpers recompute player-on-court
 * flags, invalid-ball-possession flags and shot/rebound relations, and publish
 * GameActionsFlagsModifiedEvent only when a flag set actually changes. Insert paths walk the
 * sequence of primary actions (NextPrimary/PreviousPrimary) to find the actions whose possession
 * must be rechecked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Flagging;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
	internal partial class Fixture : AggregateRoot
	{
		/// <summary>
		/// Appends to the end of the list. A child action takes the court snapshot of its parent,
		/// and a primary action takes a fresh snapshot from both teams.
		/// </summary>
		private void AddGameAction(GameAction gameAction)
		{
			GameAction parent = gameAction.GetParent();
			if (parent != null)
			{
				gameAction.PlayersOnCourt.CopyFrom(parent.PlayersOnCourt); //GA should have the players on court of its parent at the time it was created
			}
			else
			{
				gameAction.PlayersOnCourt.CopyFrom(team1, team2);
			}

			gameActions.Add(gameAction);
		}

		/// <summary>
		/// Placement is always resolved to "before some primary action". After means before the
		/// primary action that follows the target. When the target is the last primary action,
		/// there is nothing to insert before, so the action is appended instead.
		/// </summary>
		private void InsertGameAction(GameActionRelativePosition position, GameAction gameAction)
		{
			GameAction target = GetGameAction(position.GameActionId);

			if (position.Order == RelativeOrder.After)
			{
				target = gameActions.NextPrimary(target);
				if (target == null)
				{
					AddGameAction(gameAction);
					return;
				}
			}

			InsertGameActionBefore(target, gameAction);
		}

		private void InsertGameActionBefore(GameAction target, GameAction gameAction)
		{
			// An inserted action copies the lineup of the action it is placed in front of, not the
			// lineup of the previous one.
			gameAction.PlayersOnCourt.CopyFrom(target.PlayersOnCourt); //GA should have the players on court of the following one
			gameActions.AddBefore(target.Id, gameAction);
		}

		/// <summary>
		/// A null action is ignored. An event is published only when the recalculated flag set
		/// differs from the action's current flags.
		/// </summary>
		private void CheckPlayerOnCourt<TGameAction>(TGameAction action)
			where TGameAction : GameAction, IGameActionWithPlayer
		{
			if (action == null) return;

			ReadOnlySet<GameActionFlag> flags = action.RecalculatePlayerOnCourtFlags();
			if (flags != action.Flags)
			{
				PublishEvent(new GameActionsFlagsModifiedEvent(Id, DateTime.UtcNow, new[] { new GameActionFlags(action.Id, flags) }));
			}
		}

		/// <summary>
		/// Collects the changes from all actions into one event. Nothing is published when no
		/// action changed.
		/// </summary>
		private void CheckPlayersOnCourt(IEnumerable<GameAction> actions)
		{
			var changedFlags = new List<GameActionFlags>();

			foreach (var action in actions)
			{
				ReadOnlySet<GameActionFlag> flags = action.RecalculatePlayerOnCourtFlags();
				if (flags != action.Flags)
				{
					changedFlags.Add(new GameActionFlags(action.Id, flags));
				}
			}

			if (changedFlags.Count != 0)
			{
				PublishEvent(new GameActionsFlagsModifiedEvent(Id, DateTime.UtcNow, changedFlags));
			}
		}

		/// <summary>
		/// Null sequences count as empty. Only actions whose flag state would really change are
		/// included, so the call is a no-op when nothing changes. In the event, removals are listed
		/// before additions.
		/// </summary>
		private void FlagGameActions(GameActionFlag flag, IEnumerable<GameAction> gameActionsToFlag, IEnumerable<GameAction> gameActionsToUnflag)
		{
			var ga1 = gameActionsToFlag?.Where(item => !item.Flags.Contains(flag)).ToArray() ?? new GameAction[0];
			var ga2 = gameActionsToUnflag?.Where(item => item.Flags.Contains(flag)).ToArray() ?? new GameAction[0];
			if (ga1.Length <= 0 && ga2.Length <= 0) return;

			var @event = new GameActionsFlagsModifiedEvent(Id, DateTime.UtcNow, ga2.Select(item => new GameActionFlags(item.Id, item.Flags.Remove(flag))).Concat(ga1.Select(item => new GameActionFlags(item.Id, item.Flags.Add(flag)))));
			EventDispatcher.Send(this, @event);
		}

		/// <summary>
		/// Null flags are treated as an empty set. The call is idempotent and publishes nothing if
		/// the flag is already present.
		/// </summary>
		private void FlagGameAction(GameAction action, GameActionFlag flag)
		{
			if (action.Flags != null && action.Flags.Contains(flag)) return;

			var flags = action.Flags == null ? new List<GameActionFlag>() : action.Flags.ToList();
			flags.Add(flag);

			PublishEvent(new GameActionsFlagsModifiedEvent(Id, DateTime.UtcNow, new[] { new GameActionFlags(action.Id, flags) }));
		}

		/// <summary>
		/// Publishes nothing when the action has no flags or lacks this flag.
		/// </summary>
		private void UnflagGameAction(GameAction action, GameActionFlag flag)
		{
			if (action.Flags != null)
			{
				if (action.Flags.Contains(flag))
				{
					var flags = action.Flags.Where(f => f != flag).ToList();

					PublishEvent(new GameActionsFlagsModifiedEvent(Id, DateTime.UtcNow, new[] { new GameActionFlags(action.Id, flags) }));
				}
			}
		}

		public void UnflagGameAction(int actionId, GameActionFlag flag)
		{
			UnflagGameAction(GetGameAction(actionId), flag);
		}

		/// <summary>
		/// Shot.HandleMissingRebound receives the primary action that follows the shot and decides
		/// whether an event is needed. A null result means no flag change.
		/// </summary>
		private void ValidateShotAndReboundRelation(Shot shot)
		{
			if (shot != null)
			{
				GameAction nextAction = gameActions.NextPrimary(shot);
				var relationResult = shot.HandleMissingRebound(Id, nextAction);
				if (relationResult != null)
				{
					PublishEvent(relationResult);
				}
			}
		}

		private void ValidateLastShotAndReboundRelation()
		{
			// Takes the primary action before the last one. For a sequence ending shot → foul, the
			// shot is checked against the foul that now follows it.
			var shot = gameActions.PreviousPrimary(gameActions.LastPrimary) as Shot;
			ValidateShotAndReboundRelation(shot);
		}

		/// <summary>
		/// The target must be a primary action. Inserted actions other than turnovers, field goals
		/// and fouls are left untouched. With After, the search starts from the target and skips
		/// the inserted action. With Before, the search starts from the inserted action itself.
		/// Either way, the following action that needs possession is re-validated, and then the
		/// inserted action itself, if an expectation was given.
		/// </summary>
		private void ValidateInsertedActionAndBallPossessionRelation(GameAction target, GameActionRelativePosition position,
			int insertedActionId, TeamId teamId, bool? actionShouldHavePossession)
		{
			if (target.GetParent() != null)
			{
				throw ErrorCode.PrimaryActionMustBeSpecifiedToSpecifyPositionForInsertedAction.Exception();
			}

			GameAction insertedAction = gameActions[insertedActionId];

			if (!CanChangePossession(insertedAction)) // don't change anything
			{
				return;
			}

			if (position.Order == RelativeOrder.After)
			{
				ValidateNextActionThatRequiresPossession(target, insertedActionId);
			}

			if (position.Order == RelativeOrder.Before)
			{
				ValidateNextActionThatRequiresPossession(gameActions[insertedActionId], insertedActionId);
			}

			if (actionShouldHavePossession != null)
			{
				ValidateActionAndBallPossessionRelation(teamId, insertedActionId, actionShouldHavePossession);
			}
		}

		//checking consistency for next-possession-dependent action and current turnover/foulturnover (it should have a given turnover team, but it does not )
		private void ValidateSelfAndNextPossessionDependantAction(GameAction gameAction, TeamId teamId, bool requiresPossession)
		{
			// Reuses the insert logic by treating the action as if it had been inserted after
			// itself.
			ValidateInsertedActionAndBallPossessionRelation(gameAction, new GameActionRelativePosition(gameAction.Id, RelativeOrder.After), gameAction.Id, teamId,
				requiresPossession);
		}

		private void ValidateNextActionThatRequiresPossession(GameAction target, int skipActionId)
		{
			// The skip stops the check from landing on the action that was just inserted directly
			// after the target.
			GameAction followingAction = gameActions.NextPrimary(target);
			if (followingAction != null && followingAction.Id == skipActionId)
			{
				followingAction = gameActions.NextPrimary(followingAction);
			}

			// If the immediate follower does not need possession, the search jumps ahead to the
			// first one that does. It returns null if there is none.
			if (followingAction != null && !IsPossessionRequired(followingAction))
			{
				followingAction = GetNextActionThatRequiresPossession(followingAction.Id);
			}

			if (followingAction != null)
			{
				// Only actions with a team and a possession value are checked, and that team is
				// expected to hold the ball.
				if (followingAction.GetBallPosession().HasValue && followingAction.Team != null && IsPossessionRequired(followingAction))
				{
					ValidateActionAndBallPossessionRelation(followingAction.Team.Id, followingAction.Id, true);
				}
			}
		}

		private void ValidateActionAndBallPossessionRelation(TeamId teamId, int actionId, bool? actionShouldHavePossession)
		{
			GameAction gameAction = gameActions[actionId];
			// The acting team is compared against the possession that GetLastKnownPossession
			// reports for this action.
			var lastKnownPossession = GetLastKnownPossession(actionId, 1);

			if (gameAction != null)
			{
				var result = HandleBadBallPossession(Id, teamId, lastKnownPossession, gameAction, actionShouldHavePossession);
				if (result != null)
				{
					PublishEvent(result);
				}
			}
		}

		private GameAction GetNextActionThatRequiresPossession(int lookFromActionId)
		{
			GameAction action = gameActions[lookFromActionId];
			GameAction nextAction = gameActions.NextPrimary(action);

			// Walks forward one primary action at a time. It returns null when the end of the list
			// is reached without a match.
			while (nextAction != null && !IsPossessionRequired(nextAction))
			{
				nextAction = gameActions.NextPrimary(nextAction);
			}

			return nextAction;
		}

		private bool IsPossessionRequired(GameAction gameAction)
		{
			return gameAction is Turnover || gameAction is FieldGoal;
		}

		private bool CanChangePossession(GameAction gameAction)
		{
			// Fouls can change possession without requiring it, so they trigger rechecks of later
			// actions but are never validated as possession holders.
			return gameAction is Turnover || gameAction is FieldGoal || gameAction is Foul;
		}

		/// <summary>
		/// Decision table. An unknown last possession gives null, with no change. If the action
		/// should have possession, the flag is added when the team differs. If it should not, the
		/// flag is added when the team matches. With no expectation, the flag is cleared. Example:
		/// team 1 acts, last known possession is team 2, and the expectation is true, so the flag
		/// is added.
		/// </summary>
		public GameActionsFlagsModifiedEvent HandleBadBallPossession(string fixtureId, TeamId currentTeam, TeamId lastKnownPossession,
			GameAction gameAction, bool? actionShouldHavePossession)
		{
			if (lastKnownPossession == TeamId.Unspecified)
			{
				return null;
			}

			bool byCorrectTeam = (currentTeam == lastKnownPossession);

			if (actionShouldHavePossession != null && actionShouldHavePossession == true)
			{
				return byCorrectTeam ? RemoveInvalidBallPossessionFlag(fixtureId, gameAction) : AddInvalidBallPossessionFlag(fixtureId, gameAction);
			}

			if (actionShouldHavePossession != null)
			{
				return !byCorrectTeam ? RemoveInvalidBallPossessionFlag(fixtureId, gameAction) : AddInvalidBallPossessionFlag(fixtureId, gameAction);
			}

			return RemoveInvalidBallPossessionFlag(fixtureId, gameAction);
		}

		/// <summary>
		/// Returns null when the flag is already set, so repeated validation publishes nothing.
		/// </summary>
		private GameActionsFlagsModifiedEvent AddInvalidBallPossessionFlag(string fixtureId, GameAction gameAction)
		{
			if (gameAction.IsFlagSet(GameActionFlag.InvalidBallPossessionForGivenAction))
			{
				return null;
			}

			return new GameActionsFlagsModifiedEvent(fixtureId,
				new[] { new GameActionFlags(gameAction.Id, gameAction.Flags.Add(GameActionFlag.InvalidBallPossessionForGivenAction)) });
		}

		/// <summary>
		/// Returns null when the flag is absent, which mirrors AddInvalidBallPossessionFlag.
		/// </summary>
		private GameActionsFlagsModifiedEvent RemoveInvalidBallPossessionFlag(string fixtureId, GameAction gameAction)
		{
			if (!gameAction.IsFlagSet(GameActionFlag.InvalidBallPossessionForGivenAction))
			{
				return null;
			}

			return new GameActionsFlagsModifiedEvent(fixtureId,
				new[] { new GameActionFlags(gameAction.Id, gameAction.Flags.Remove((GameActionFlag.InvalidBallPossessionForGivenAction))) });
		}


		private void PublishEvent(Event @event)
		{
			EventDispatcher.Send(this, @event);
		}

		private void PublishEvents(params IEnumerable<Event> events)
		{
			foreach (Event @event in events)
			{
				PublishEvent(@event);
			}
		}

		/// <summary>
		/// Always reports both teams' counts together, even if only one changed.
		/// </summary>
		private void PublishAvailableTimeoutsCount()
		{
			PublishEvent(new AvailableTimeoutsCountChangedEvent(Id, team1.TimeoutsAvailableCount, team2.TimeoutsAvailableCount));
		}

		/// <summary>
		/// Action ids come from the action list, so ids taken one after another in a single command
		/// are sequential.
		/// </summary>
		private int NextActionNo()
		{
			return gameActions.GetNextGameActionId();
		}

		private GameActionTimeInfo GetActionTime(ClockTime clockTime)
		{
			return currentPeriod.GetActionTime(clockTime);
		}

		/// <summary>
		/// Returns every substitution with the given group id, in list order. The result is empty
		/// if none match.
		/// </summary>
		public Substitution[] GetSubstitutionGroupGameEvents(Guid substitutionGroupId)
		{
			return gameActions.OfType<Substitution>()
				.Where(x => x.GroupId == substitutionGroupId)
				.ToArray();
		}

		/// <summary>
		/// Links each foul event type to its ApplyEvent overload, so that published events update
		/// the fixture.
		/// </summary>
		private void RegisterFoulHandlers()
		{
			EventDispatcher.Register<FoulRegisteredEvent>(this, ApplyEvent);
			EventDispatcher.Register<FoulAllocatedEvent>(this, ApplyEvent);
			EventDispatcher.Register<FoulTypeAssignedEvent>(this, ApplyEvent);
			EventDispatcher.Register<OffensiveFoulTurnoverRegisteredEvent>(this, ApplyEvent);
			EventDispatcher.Register<FoulAwardedWithFreeThrowsEvent>(this, ApplyEvent);
			EventDispatcher.Register<FoulInsertedEvent>(this, ApplyEvent);
			EventDispatcher.Register<FoulEditedEvent>(this, ApplyEvent);
			EventDispatcher.Register<FoulOnRegisteredEvent>(this, ApplyEvent);
			EventDispatcher.Register<FoulOnEditedEvent>(this, ApplyEvent);
		}

		/// <summary>
		/// location is optional and may be null. It is passed through ValidateFoulLocationByLicense
		/// and location.FromDomain as given.
		/// </summary>
		public void RegisterFoul(ClockTime clockTime, TeamId teamId, ActionSubtype foulType, CourtLocation location = null)
		{
			CheckFoulCanBeRegistered();
			Guard.ArgumentNotNull(clockTime, nameof(clockTime));

			ValidateFoulLocationByLicense(location);

			//this is to prevent creating events and change state if team does not exist. it will be further changed inside event handler.
			GetTeam(teamId);

			// Before the game starts, the clock is replaced by the full period length while the
			// actual UTC time is kept. So a pre-game foul is stamped at the start of the period.
			GameActionTimeInfo actionTime = GetActionTime(MatchState == MatchState.PreGame ? new ClockTime(currentPeriod.Length, clockTime.ActualTimeUtc) : clockTime);
			// A foul changes possession only in game, only when the fouling team has the ball, and
			// only for non-shooting fouls. Example: team 1 has possession and commits a
			// non-shooting foul, so the value is true. A shooting foul gives false.
			var hasCausedBallPossessionChange = MatchState == MatchState.InGame && teamId == ballPossession && foulType != ActionSubtype.Shooting;
			PublishEvent(new FoulRegisteredEvent(Id, NextActionNo(), actionTime, foulType, teamId,
				location.FromDomain(),
				hasCausedBallPossessionChange));
			// Possession and the shot/rebound check are recalculated only while in game, because a
			// pre-game foul has no preceding play.
			if (MatchState == MatchState.InGame)
			{
				ReCalculatePossession();
				ValidateLastShotAndReboundRelation();
			}
		}

		private void ApplyEvent(FoulRegisteredEvent @event)
		{
			Team team = GetTeam(@event.TeamId);

			CourtLocation location = @event.Location.ToDomain();

			GameTime actionTime = @event.GameTime.ToDomain();

			// The registered foul is appended at the end of the list rather than inserted.
			AddGameAction(new Foul(@event.GameActionId, actionTime, team, location, @event.Offensive));
		}

		public void AllocateFoul(int foulId, int? playerId)
		{
			CheckFoulCanBeRegistered();

			var foul = GetGameAction<Foul>(foulId);
			// An invalid or unchanged player id returns silently and publishes no event.
			if (!foul.ValidatePlayerId(playerId))
			{
				return;
			}

			PublishEvent(new FoulAllocatedEvent(Id, foulId, playerId));
			// Runs after the allocation, so the on-court flags reflect the newly assigned player.
			CheckPlayerOnCourt(foul);
		}

		private void ApplyEvent(FoulAllocatedEvent @event)
		{
			var foul = GetGameAction<Foul>(@event.GameActionId);
			foul.PlayerId = @event.PlayerId;
		}

		public void AssignFoulType(int foulId, ActionSubtype foulType)
		{
			CheckFoulCanBeRegistered();

			var foul = GetGameAction<Foul>(foulId);
			if (!foul.ValidateFoulType(foulType))
			{
				return;
			}

			PublishEvent(new FoulTypeAssignedEvent(Id, foulId, foulType));

			// Runs after the type is applied, so the turnover state is derived from the new foul
			// type.
			UpdateFoulTurnoverState(foul);
		}

		private void ApplyEvent(OffensiveFoulTurnoverRegisteredEvent @event)
		{
			var foul = GetGameAction<Foul>(@event.FoulId);
			// The foul and its turnover reference each other. The turnover is added as a child and
			// takes the foul's court snapshot.
			var turnover = new OffensiveFoulTurnover(@event.GameActionId, foul);
			foul.Turnover = turnover;
			AddGameAction(turnover);
		}

		private void ApplyEvent(FoulTypeAssignedEvent @event)
		{
			var foul = GetGameAction<Foul>(@event.GameActionId);
			foul.FoulType = @event.FoulType;
		}

		public void AwardFoulWithFreeThrows(int foulId, int freeThrowCount)
		{
			var action = GetGameAction<Foul>(foulId);

			Foul.ValidateAwardedFreeThrowCount(freeThrowCount);

			// Re-awarding the same count publishes nothing.
			if (action.AwardedFreeThrowCount == freeThrowCount)
			{
				return;
			}

			PublishEvent(new FoulAwardedWithFreeThrowsEvent(Id, foulId, freeThrowCount, false));
		}

		private void ApplyEvent(FoulAwardedWithFreeThrowsEvent @event)
		{
			var foul = GetGameAction<Foul>(@event.GameActionId);
			foul.AwardedFreeThrowCount = @event.FreeThrowCount;
		}

		public void InsertFoul(GameActionRelativePosition position, ClockTime clockTime, CourtLocationInfo location, TeamId teamId, int? playerId,
			ActionSubtype foulType, int freeThrowCount, int? foulOnPlayerId)
		{
			// Every check below runs before any event is published, so a rejected insert leaves no
			// partial events.
			CheckCanInsertOrEditGameActions();

			Guard.ArgumentNotNull(clockTime, nameof(clockTime));

			var target = GetGameAction(position.GameActionId);
			var team = GetTeam(teamId); //this is to get team opponent inside insert foul on
			if (playerId != null)
			{
				team.CheckPlayerIsActive(playerId.Value);
			}

			ValidateInsertedActionTime(target, position.Order, clockTime);

			Foul.ValidateFoulType(foulType, playerId != null);

			Foul.ValidateAwardedFreeThrowCount(freeThrowCount);

			if (foulOnPlayerId != null)
			{
				team.Opponent.CheckPlayerIsActive(foulOnPlayerId.Value);
			}

			int gameActionId = NextActionNo();
			// The time is computed from the target's period rather than the current period,
			// because the foul may be inserted into an earlier period.
			PublishEvent(new FoulInsertedEvent(Id, gameActionId, position, target.Period.GetActionTime(clockTime), location, teamId, playerId, foulType,
				freeThrowCount));
			// Reads the foul back by id right after publishing, which requires its handler to have
			// already added it.
			CheckPlayerOnCourt(GetGameAction<Foul>(gameActionId));

			if (foulOnPlayerId != null)
			{
				// Ids are taken in order: foul, then foul-on, then turnover. Each one is reserved
				// only when its event is about to be published.
				int foulOnId = NextActionNo();
				PublishEvent(new FoulOnRegisteredEvent(Id, foulOnId, gameActionId, foulOnPlayerId.Value));
				CheckPlayerOnCourt(GetGameAction<FoulOn>(foulOnId));
			}

			// An offensive foul also creates its turnover, and then updates the qualifiers of the
			// shot that follows it.
			if (foulType == ActionSubtype.Offensive)
			{
				int turnoverId = NextActionNo();
				PublishEvent(new OffensiveFoulTurnoverRegisteredEvent(Id, turnoverId, gameActionId));
				UpdateQualifiersForFollowingShot(gameActionId);
			}

			// A null expectation skips the foul's own possession flag, so only the later
			// possession-dependent actions are re-validated.
			ValidateInsertedActionAndBallPossessionRelation(target, position, gameActionId, teamId, null);
		}
	}
}
