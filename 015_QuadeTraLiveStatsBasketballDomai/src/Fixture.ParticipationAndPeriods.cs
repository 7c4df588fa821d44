/*
 * Runs the fixture's participation game actions and the period lifecycle. Command methods check
 * the current state and publish events, and the ApplyEvent overloads change the game actions, the
 * team players and the period aggregate. A player's ParticipationRegisteredOnPeriod holds the
 * first period the player took part in: starters get period 1, and other players get the period of
 * the earliest Participation, in _gameActions order, that lists them. Period commands move the
 * current period through setup, start, finish and confirmation. Deletions undo the latest
 * transition and restore the possession arrow, ball possession or shooting direction saved on that
 * PeriodInfo.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Participation;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Domain.State;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Synchronization.Time;
using DataContractClockState = QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock.ClockStateDto;
using PeriodAggregate = QuadeTra.LiveStats.Basketball.Domain.State.PeriodAggregate;

namespace QuadeTra.LiveStats.Basketball.Domain
{
	public sealed partial class Fixture : AggregateRoot<string>
	{
		/// <summary>
		/// Only checks and publishes; the Participation's player list is changed by the ApplyEvent
		/// handler for ParticipationPlayerAssignedEventDto, not by this method.
		/// </summary>
		internal void RegisterPlayerToParticipation(string fixtureId, int participationId, long playerId, TeamIdDto teamId)
		{
			var participation = GetGameAction<Participation>(participationId);

			// The confirmation check runs first, so a confirmed participation is rejected whatever
			// the player.
			EnsureCanAddRemovePlayerToParticipation(participation);

			// The Participation itself decides whether this player and team may be added.
			if (!participation.CanAddParticipation(playerId, teamId))
				throw ErrorCode.CannotAddPlayerToParticipation.Exception(Resources.CannotAddPlayerToParticipation);

			PublishEvent(new ParticipationPlayerAssignedEventDto
			{
				FixtureId = fixtureId,
				GameActionId = participationId,
				PlayerId = playerId,
				TeamId = teamId
			});
		}

		internal void UnregisterPlayerFromParticipation(string fixtureId, int participationId, long playerId, TeamIdDto teamId)
		{
			var participation = GetGameAction<Participation>(participationId);

			EnsureCanAddRemovePlayerToParticipation(participation);

			// Mirrors registration: the Participation decides whether the player can be removed
			// from that team.
			if (!participation.CanRemoveParticipation(playerId, teamId))
				throw ErrorCode.CannotRemovePlayerFromParticipation.Exception(Resources.CannotRemovePlayerFromParticipation);

			PublishEvent(new ParticipationPlayerUnassignedEventDto
			{
				FixtureId = fixtureId,
				GameActionId = participationId,
				PlayerId = playerId,
				TeamId = teamId
			});
		}

		/// <summary>
		/// Throws only when both teams are empty; players on a single team are enough.
		/// </summary>
		private static void EnsureCanConfirmParticipation(Participation participation)
		{
			if (participation.Team1Players.Count == 0 && participation.Team2Players.Count == 0)
				throw ErrorCode.CannotSaveParticipationWithoutPlayers.Exception(Resources.SaveParticipationWithoutPlayers);
		}

		private void ApplyEvent(ParticipationRegisteredEventDto @event)
		{
			// Registered participations are appended, while inserted ones are placed at a
			// position, which changes the order the first-participation scans see.
			AddGameAction(new Participation(@event.GameActionId, @event.GameTime.ToDomain()));
		}

		private void ApplyEvent(ParticipationEditedEventDto @event)
		{
			var participation = GetGameAction<Participation>(@event.GameActionId);

			participation.SetGameClockTime(@event.GameTime.GameTime);
			// Editing can drop players, so a stored first-participation period can go stale; both
			// teams are then rebuilt from scratch below.
			participation.EditPlayers(@event.Team1Players, @event.Team2Players);

			RecalculatePlayerParticipation(TeamIdDto.Team1);
			RecalculatePlayerParticipation(TeamIdDto.Team2);
		}

		private void ApplyEvent(ParticipationPlayerAssignedEventDto @event)
		{
			var participation = GetGameAction<Participation>(@event.GameActionId);
			participation.AddParticipation(@event.PlayerId, @event.TeamId);

			// First throws if the player is not on the team's roster, so the event must name a
			// rostered player.
			var teamParticipant = GetTeam(@event.TeamId).Players.First(x => x.Id.LiveStatsId == @event.PlayerId);

			// A period already recorded is kept, so only a player with none yet takes this
			// participation's period.
			if (teamParticipant.ParticipationRegisteredOnPeriod == null)
				teamParticipant.ParticipationRegisteredOnPeriod = participation.Period;
		}

		private void ApplyEvent(ParticipationPlayerUnassignedEventDto @event)
		{
			GetGameAction<Participation>(@event.GameActionId).RemoveParticipation(@event.PlayerId, @event.TeamId);
			// After removal the value is recomputed from starter status and the remaining
			// participations, and it becomes null if neither applies.
			var firstParticipationPeriod = GetPeriodOfFirstParticipation(@event.PlayerId, @event.TeamId);
			GetTeam(@event.TeamId).Players.First(x => x.Id.LiveStatsId == @event.PlayerId).ParticipationRegisteredOnPeriod = firstParticipationPeriod;
		}

		private void ApplyEvent(ParticipationInsertedEventDto @event)
		{
			var participation = new Participation(@event.GameActionId, @event.GameTime.ToDomain());
			participation.EditPlayers(@event.Team1Players, @event.Team2Players);
			// The position decides where this action falls in _gameActions and so its rank in
			// later first-participation scans.
			InsertGameAction(@event.Position.ToDomain(), participation);

			var team1 = GetTeam(TeamIdDto.Team1);
			var team2 = GetTeam(TeamIdDto.Team2);

			// Each listed player gets the same fill-if-unset treatment as a single assignment, and
			// an id missing from the roster makes First throw.
			foreach (var playerId in @event.Team1Players)
			{
				var teamParticipant = team1.Players.First(x => x.Id.LiveStatsId == playerId);

				if (teamParticipant.ParticipationRegisteredOnPeriod == null)
					teamParticipant.ParticipationRegisteredOnPeriod = participation.Period;
			}

			foreach (var playerId in @event.Team2Players)
			{
				var teamParticipant = team2.Players.First(x => x.Id.LiveStatsId == playerId);

				if (teamParticipant.ParticipationRegisteredOnPeriod == null)
					teamParticipant.ParticipationRegisteredOnPeriod = participation.Period;
			}
		}

		/// <summary>
		/// Clears every player, sets starters to period 1, then walks the participations in
		/// _gameActions order so the first one listing a player wins. Example: a bench player
		/// listed in a period 2 action and then in a period 3 action ends with period 2; a starter
		/// stays at period 1.
		/// </summary>
		private void RecalculatePlayerParticipation(TeamIdDto teamId)
		{
			var team = GetTeam(teamId);
			var participations = _gameActions.OfType<Participation>();

			var startingPlayers = team.Players.Where(x => x.IsStarter).ToArray();

			foreach (var player in team.Players)
			{
				player.ParticipationRegisteredOnPeriod = null;
			}

			foreach (var startingPlayer in startingPlayers)
			{
				// Each starter gets its own Period instance built from the ruleset.
				startingPlayer.ParticipationRegisteredOnPeriod = GetFirstGamePeriod();
			}

			foreach (var participation in participations)
			{
				foreach (var participatingPlayerId in participation.GetTeamParticipatingPlayers(teamId))
				{
					var participatingPlayer = team.Players.First(x => x.Id.LiveStatsId == participatingPlayerId);

					if (participatingPlayer.ParticipationRegisteredOnPeriod == null)
						participatingPlayer.ParticipationRegisteredOnPeriod = participation.Period;
				}
			}
		}

		/// <summary>
		/// Uses the same rule as RecalculatePlayerParticipation for one player; it returns null for
		/// a non-starter listed in no participation.
		/// </summary>
		private Period GetPeriodOfFirstParticipation(long playerId, TeamIdDto teamId)
		{
			var isStartingPlayer = GetTeam(teamId).Players.Any(x => x.Id.LiveStatsId == playerId && x.IsStarter);

			if (isStartingPlayer)
				return GetFirstGamePeriod();

			foreach (var participation in _gameActions.OfType<Participation>())
			{
				if (participation.GetTeamParticipatingPlayers(teamId).Contains(playerId))
					return participation.Period;
			}

			return null;
		}

		private Period GetFirstGamePeriod()
		{
			// Period number 1, not overtime, with the ruleset's length in seconds; for example 600
			// gives a ten-minute period.
			return new Period(1, TimeSpan.FromSeconds(GameRuleset.Game.PeriodLengthInSeconds.Value), false);
		}

		private static void EnsureCanAddRemovePlayerToParticipation(Participation participation)
		{
			if (participation.IsConfirmed)
				throw ErrorCode.CannotAddRemoveParticipantsOnConfirmedAction.Exception(Resources.CannotAddRemovePlayerOnAlreadyConfirmedAction);
		}

		/// <summary>
		/// Same rule as EnsureCanConfirmParticipation, applied to raw id arrays before any
		/// Participation exists.
		/// </summary>
		private static void EnsureParticipationHasPlayers(long[] team1Participants, long[] team2Participants)
		{
			if (team1Participants.Length == 0 && team2Participants.Length == 0)
				throw ErrorCode.CannotSaveParticipationWithoutPlayers.Exception(Resources.SaveParticipationWithoutPlayers);
		}

		private void RegisterPeriodStateHandlers()
		{
			EventDispatcher.Register<PeriodSetupEventDto>(this, ApplyEvent);
			EventDispatcher.Register<PeriodStartedEventDto>(this, ApplyEvent);
			EventDispatcher.Register<PeriodFinishedEventDto>(this, ApplyEvent);
			EventDispatcher.Register<PeriodEarlyFinishedEventDto>(this, ApplyEvent);
			EventDispatcher.Register<PeriodEarlyFinishEditedEventDto>(this, ApplyEvent);
			EventDispatcher.Register<PeriodConfirmedEventDto>(this, ApplyEvent);
			EventDispatcher.Register<PeriodSetupDeletedEventDto>(this, ApplyEvent);
			EventDispatcher.Register<PeriodStartDeletedEventDto>(this, ApplyEvent);
			EventDispatcher.Register<PeriodFinishDeletedEventDto>(this, ApplyEvent);
		}

		/// <summary>
		/// Needs the current period confirmed; GameRules derives the next period from the current
		/// one, and possession handling runs only after the setup event is published.
		/// </summary>
		internal void SetupNextPeriod()
		{
			CheckPeriodIsConfirmedForSetup();

			var currentPeriod = PeriodAggregate.GetCurrent();
			var nextPeriod = GameRules.GetNextPeriod(currentPeriod.Period);

			PublishEvent(new PeriodSetupEventDto
			{
				ActionId = NextActionNo(),
				Period = nextPeriod.ToDto()
			});

			if (GameRuleset.ShouldUpdatePossessionArrow())
				HandleBallAndArrowPossessionsAfterSetup(nextPeriod);
		}

		internal void StartPeriod(DateTime timeStampUtc, TimeSpan? remainingTime = null)
		{
			// Outside InGame the call is ignored and nothing is published.
			if (MatchState != MatchState.InGame)
				return;

			var currentPeriod = PeriodAggregate.GetCurrent();

			// A pending period gets a start event; a period in any other state only gets a
			// possible arrow swap.
			if (currentPeriod.PeriodState == PeriodState.Pending)
			{
				PublishEvent(new PeriodStartedEventDto
				{
					ActionId = NextActionNo(),
					Period = new PeriodInfoDto(currentPeriod.Period.Number, currentPeriod.Period.Length, currentPeriod.Period.IsOvertime)
				});

				if (GameRuleset.ShouldUpdatePossessionArrow() && remainingTime.HasValue)
				{
					HandlePossessionArrowOnPeriodStart(timeStampUtc, remainingTime.Value);
				}
			}
			else
			{
				if (_swapPossessionArrow && GameRuleset.ShouldUpdatePossessionArrow() && remainingTime != null)
					ChangePossessionArrow(GetTeam(_possessionArrow).Opponent.Id, new ClockTime(remainingTime.Value, timeStampUtc));
			}
		}

		internal void FinishCurrentPeriod()
		{
			// Both the normal and the forced finish need a period in progress.
			CheckPeriodIsInProgress();

			var currentPeriod = PeriodAggregate.GetCurrent();

			PublishEvent(new PeriodFinishedEventDto
			{
				ActionId = NextActionNo(),
				Period = new PeriodInfoDto(currentPeriod.Period.Number, currentPeriod.Period.Length, currentPeriod.Period.IsOvertime)
			});
		}

		internal void ForceEndCurrentPeriod()
		{
			CheckPeriodIsInProgress();

			var currentPeriod = PeriodAggregate.GetCurrent();

			// The clock is first adjusted by its whole remaining time, stopped at zero, and only
			// then is the period finished. Example: with 3:12 left the adjustment is 3:12 and the
			// clock then reads 0:00.
			PublishEvent(new ClockAdjustedEventDto
			{
				FixtureId = FixtureId,
				Adjustment = GameClock.RemainingTime,
				ClockStateAfterAdjustment = new DataContractClockState { IsRunning = false, RemainingTime = TimeSpan.Zero, TimeStampUtc = SynchronizedDateTime.GetUtcNow() }
			});

			PublishEvent(new PeriodFinishedEventDto
			{
				ActionId = NextActionNo(),
				Period = new PeriodInfoDto(currentPeriod.Period.Number, currentPeriod.Period.Length, currentPeriod.Period.IsOvertime),
			});
		}

		internal void FinishCurrentPeriodEarly(TimeSpan? gameTime)
		{
			// No state check here, and a null gameTime is passed through to the event.
			var currentPeriod = PeriodAggregate.GetCurrent();

			PublishEvent(new PeriodEarlyFinishedEventDto
			{
				ActionId = NextActionNo(),
				Period = new PeriodInfoDto(currentPeriod.Period.Number, currentPeriod.Period.Length, currentPeriod.Period.IsOvertime),
				GameTime = gameTime
			});
		}

		internal void EditCurrentPeriodEarlyFinish(TimeSpan? gameTime)
		{
			var currentPeriod = PeriodAggregate.GetCurrent();

			// Nothing is published when the time is unchanged, and two nulls count as equal.
			if (currentPeriod.FinishGameTime == gameTime)
				return;

			PublishEvent(new PeriodEarlyFinishEditedEventDto
			{
				ActionId = currentPeriod.FinishActionId,
				Period = new PeriodInfoDto(currentPeriod.Period.Number, currentPeriod.Period.Length, currentPeriod.Period.IsOvertime),
				GameTime = gameTime,
			});
		}

		internal void ConfirmCurrentPeriod()
		{
			var currentPeriod = PeriodAggregate.GetCurrent();

			PublishEvent(new PeriodConfirmedEventDto
			{
				ActionId = currentPeriod.FinishActionId,
				Period = new PeriodInfoDto(currentPeriod.Period.Number, currentPeriod.Period.Length, currentPeriod.Period.IsOvertime)
			});
		}

		/// <summary>
		/// Undoes by state: Ended deletes only the finish; Started deletes the start and, if asked,
		/// the setup too; Pending deletes the setup and, if asked, the previous period's finish.
		/// Each flag extends the undo by one further step back.
		/// </summary>
		internal void DeleteCurrentPeriodTransition(bool includeEndedToPendingDeletion, bool includePendingToStartedDeletion, DateTime actualTimeUtc)
		{
			var currentPeriod = PeriodAggregate.GetCurrent();

			if (currentPeriod.Ended)
			{
				DeletePeriodFinish(currentPeriod);
			}
			else if (currentPeriod.Started)
			{
				DeletePeriodStart(currentPeriod, actualTimeUtc);

				if (includePendingToStartedDeletion)
					DeletePeriodSetup(currentPeriod, actualTimeUtc);
			}
			else if (currentPeriod.Pending)
			{
				// The first game period has no previous period, so in that case no finish is
				// deleted.
				var previousPeriod = !currentPeriod.Period.IsFirstGamePeriod ? PeriodAggregate.GetPrevious() : null;

				DeletePeriodSetup(currentPeriod, actualTimeUtc);

				if (includeEndedToPendingDeletion && previousPeriod != null)
					DeletePeriodFinish(previousPeriod);
			}
		}

		private void DeletePeriodSetup(PeriodInfo periodInfo, DateTime actualTimeUtc)
		{
			PublishEvent(new PeriodSetupDeletedEventDto
			{
				GameActionId = periodInfo.SetupActionId.Value,
				Period = periodInfo.Period.ToDto()
			});

			// The arrow and ball possession return to the values saved when the setup was applied,
			// stamped at zero clock time.
			if (GameRuleset.ShouldUpdatePossessionArrow())
				ChangePossessionArrow(periodInfo.PossessionArrowBeforeSetup, new ClockTime(TimeSpan.Zero, actualTimeUtc));

			if (GameRuleset.Game.IsBallPossessionEnabled)
				SetBallPossessingTeam(periodInfo.BallPossessionBeforeSetup, new ClockTime(TimeSpan.Zero, actualTimeUtc));
		}

		private void DeletePeriodStart(PeriodInfo periodInfo, DateTime actualTimeUtc)
		{
			// When the clock is enabled it is stopped with the full period length remaining before
			// the start is removed.
			if (GameRuleset.Game.Configuration.IsClockEnabled)
				StopClock(actualTimeUtc, periodInfo.Period.Length, false);

			PublishEvent(new PeriodStartDeletedEventDto
			{
				GameActionId = periodInfo.StartActionId.Value,
				Period = periodInfo.Period.ToDto()
			});

			if (GameRuleset.ShouldUpdatePossessionArrow())
				ChangePossessionArrow(periodInfo.PossessionArrowBeforeStart, new ClockTime(periodInfo.Period.Length, actualTimeUtc));
		}

		private void DeletePeriodFinish(PeriodInfo periodInfo)
		{
			PublishEvent(new PeriodFinishDeletedEventDto
			{
				GameActionId = periodInfo.FinishActionId.Value,
				Period = periodInfo.Period.ToDto()
			});

			// Shooting direction is restored only when the ruleset says this period changes it,
			// using the two values saved before the period ended.
			if (GameRuleset.ShouldUpdateShootingDirection(periodInfo.Period))
				UpdateTeamShootingDirection(periodInfo.ShootingDirectionBeforeEnded.Item1, periodInfo.ShootingDirectionBeforeEnded.Item2);
		}

		private void HandleBallAndArrowPossessionsAfterSetup(Period period)
		{
			// The first regular period gets no possession change.
			if (period.Number == 1 && !period.IsOvertime)
				return;

			// An overtime that starts with a jump ball clears both ball possession and the arrow
			// to Unspecified, and the possession-handling switch is skipped.
			if (period.IsOvertime && GameRuleset.Game.JumpBallStartsOvertimePeriods)
			{
				if (GameRuleset.Game.IsBallPossessionEnabled)
					SetBallPossessingTeam(TeamIdDto.Unspecified, new ClockTime(period.Length, SynchronizedDateTime.GetUtcNow()));

				if (GameRuleset.Game.JumpBallStartsOvertimePeriods)
					ChangePossessionArrow(TeamIdDto.Unspecified, new ClockTime(period.Length, SynchronizedDateTime.GetUtcNow()));

				return;
			}

			if (!GameRuleset.Game.IsBallPossessionEnabled)
				return;

			switch (GameRuleset.Game.PossessionHandling.ToDomain())
			{
				case PossessionHandling.Fiba:
					// Under FIBA handling the ball goes to the team the arrow points to.
					SetBallPossessingTeam(_possessionArrow, new ClockTime(period.Length, SynchronizedDateTime.GetUtcNow()));
					break;
				case PossessionHandling.None:
					break;
				default:
					// Any handling value other than Fiba or None throws.
					throw new ArgumentOutOfRangeException(nameof(GameRuleset.Game.PossessionHandling), GameRuleset.Game.PossessionHandling, null);
			}
		}

		private void HandlePossessionArrowAfterPeriodStart(TeamIdDto possesionArrow)
		{
			var periodInfo = PeriodAggregate.GetCurrent();

			// Only the first value is stored; once set, later calls leave it as it is.
			if (periodInfo.PossessionArrowAfterStart == TeamIdDto.Unspecified)
				periodInfo.PossessionArrowAfterStart = possesionArrow;
		}

		private void ApplyEvent(PeriodSetupEventDto @event)
		{
			// Clears any pending swap so that StartPeriod's swap branch does not act on a flag
			// left from the previous period.
			_swapPossessionArrow = false;
			var period = PeriodAggregate.Create(@event.Period.ToDomain());
			period.TransitionTo(PeriodState.Pending, @event.ActionId);
			// These snapshots are what DeletePeriodSetup restores.
			period.PossessionArrowBeforeSetup = _possessionArrow;
			period.BallPossessionBeforeSetup = _ballPossession;
			// The game clock is reset to the full length of the new period.
			GameClock = ClockState.Set(SynchronizedDateTime.GetUtcNow(), @event.Period.Length);

			// Action ids are optional, and only present ones are registered.
			if (@event.ActionId.HasValue)
				RegisterGameActionId(@event.ActionId.Value);
		}

		private void ApplyEvent(PeriodStartedEventDto @event)
		{
			var period = PeriodAggregate.GetCurrent();
			period.TransitionTo(PeriodState.Started, @event.ActionId);
			// This snapshot is what DeletePeriodStart restores.
			period.PossessionArrowBeforeStart = _possessionArrow;

			if (@event.ActionId.HasValue)
				RegisterGameActionId(@event.ActionId.Value);
		}
	}
}
