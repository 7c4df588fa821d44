/*
 * Keeps the match's action log, team scoreboards and timeout counts in step when timeouts and head
 * coach challenges are inserted, edited or removed, and when an action's time, court location,
 * confirmation or hold state changes. A timeout or challenge change first updates the view model
 * in the action log, then has _timeoutsCalculator recount, copies the calculator's per-team
 * figures onto both scoreboards and raises scoreboard change events. Challenge changes also
 * refresh remaining challenge counts from _headCoachChallengeCountingService. Edits that can
 * change an action's period time read the old time before changing anything, so a container
 * reorder is requested only when the time actually moved.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Participation;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services.Models;
using HeadCoachChallengeSubType = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType;
using System;
using System.Linq;
using HeadCoachChallengeOutcome = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeOutcome;
using Timeout = QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts.Timeout;
using TeamTimeoutsDetails = QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts.TeamTimeoutsDetails;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
	public sealed partial class MatchValue : AggregatedValueBase, IDisposable
	{
		/// <summary>
		/// Places a timeout at the given position in the log and gives the same data to the
		/// timeouts calculator, together with whether the match is in its final two minutes.
		/// </summary>
		public void InsertTimeout(
			GameActionRelativePositionDto position,
			int timeoutId,
			GameActionTimeInfoDto actionTime,
			ActionSubtypeDto timeoutType,
			TeamIdDto teamId,
			bool isBloodRule,
			bool isCallReview)
		{
			var timeoutViewModel = new TimeOutViewModel(
				timeoutId: timeoutId,
				inGameTimeViewModel: actionTime.ToHubInGameTime(),
				timeoutType: timeoutType.ToHubTimeOutType(),
				teamId: teamId)
			{
				IsBloodRule = isBloodRule,
				IsCallReview = isCallReview
			};
			InsertGameAction(timeoutViewModel, position);

			// The calculator gets its own Timeout record built from the same id, team, period and
			// game time, not the view model.
			var newTimeout = new Timeout(timeoutId, teamId, new Basketball.Aggregators.Common.Period(actionTime.Period.Number, actionTime.Period.IsOvertime), actionTime.GameTime, timeoutType);
			_timeoutsCalculator.InsertTimeout(newTimeout, IsInFinalTwoMinutes());
			// Scoreboards are refreshed from the calculator before RaiseScoreBoardsChanged so that
			// the event is raised only after the new counts are in place.
			UpdateScoreboardsFromTimeoutsCalculator();
			RaiseScoreBoardsChanged();
		}

		/// <summary>
		/// Finds the existing timeout by id and rewrites all its fields, then brings the calculator
		/// and scoreboards up to date.
		/// </summary>
		public void EditTimeout(
			int timeoutId,
			GameActionTimeInfoDto actionTime,
			ActionSubtypeDto timeoutType,
			TeamIdDto teamId,
			bool isBloodRule,
			bool isCallReview)
		{
			var timeoutViewModel = _actions.GetAction<TimeOutViewModel>(timeoutId);
			// Read before InGameTime is replaced, because the container's game time may change
			// with it; when it is null no move check follows.
			var originalPeriodTimeMilliseconds = timeoutViewModel.Container.GameTime.PeriodTimeInMilliseconds;
			
			timeoutViewModel.InGameTime = actionTime.ToHubInGameTime();
			timeoutViewModel.TeamId = teamId;
			timeoutViewModel.Subtype = timeoutType.ToHubTimeOutType();
			timeoutViewModel.IsBloodRule = isBloodRule;
            timeoutViewModel.IsCallReview = isCallReview;

			RaiseContainerUpdated(timeoutViewModel.Container);
			var editedTimeout = new Timeout(timeoutId, teamId, new Basketball.Aggregators.Common.Period(actionTime.Period.Number, actionTime.Period.IsOvertime), actionTime.GameTime, timeoutType);
			_timeoutsCalculator.EditTimeout(editedTimeout, IsInFinalTwoMinutes());
			UpdateScoreboardsFromTimeoutsCalculator();
			RaiseScoreBoardsChanged();
			// Here the move check runs after the scoreboard update, while the challenge edits
			// below run it before recalculating.
			if (originalPeriodTimeMilliseconds != null)
			{
				RaiseContainerMoveIfNeeded(originalPeriodTimeMilliseconds.Value, timeoutViewModel.Container);
			}
		}
		/// <summary>
		/// The erased counts must be compared before they are copied across; copying first would
		/// leave DidTeamHaveFullTimeoutErased always false. Example: scoreboard shows 0 erased,
		/// calculator now reports 1, so the adjustment notification is raised and the scoreboard is
		/// then set to 1, and a later recalculation still at 1 raises nothing.
		/// </summary>
		private void UpdateScoreboardsFromTimeoutsCalculator()
		{
			var team1CalculatorDetails = _timeoutsCalculator.TeamDetails[TeamIdDto.Team1];
			var team2CalculatorDetails = _timeoutsCalculator.TeamDetails[TeamIdDto.Team2];

			var didTeam1ErasedFullTimeout = DidTeamHaveFullTimeoutErased(_team1.Scoreboard, team1CalculatorDetails);
			var didTeam2ErasedFullTimeout = DidTeamHaveFullTimeoutErased(_team2.Scoreboard, team2CalculatorDetails);
			if (didTeam1ErasedFullTimeout || didTeam2ErasedFullTimeout)
			{
				NotifyFinalTwoMinutesAdjustment();
			}

			ApplyTimeoutsFromCalculatorToScoreboard(_team1.Scoreboard, team1CalculatorDetails);
			ApplyTimeoutsFromCalculatorToScoreboard(_team2.Scoreboard, team2CalculatorDetails);
		}

		/// <summary>
		/// Only a rise counts; an unchanged or lower erased count returns false.
		/// </summary>
		private static bool DidTeamHaveFullTimeoutErased(TeamScoreboardViewModel teamScoreboard, TeamTimeoutsDetails calculatorDetails)
		{
			return calculatorDetails.FullTimeoutsErased > teamScoreboard.FullTimeoutsErased;
		}

		/// <summary>
		/// Copies five calculator figures; no erased count exists for short timeouts here.
		/// </summary>
		private static void ApplyTimeoutsFromCalculatorToScoreboard(TeamScoreboardViewModel teamScoreboard, TeamTimeoutsDetails calculatorDetails)
		{
			teamScoreboard.LeftFullTimeoutsCount = calculatorDetails.FullTimeoutsLeft;
			teamScoreboard.LeftShortTimeoutsCount = calculatorDetails.ShortTimeoutsLeft;
			teamScoreboard.FullTimeoutsTaken = calculatorDetails.FullTimeoutsUsed;
			teamScoreboard.FullTimeoutsErased = calculatorDetails.FullTimeoutsErased;
			teamScoreboard.ShortTimeoutsTaken = calculatorDetails.ShortTimeoutsUsed;
		}

		/// <summary>
		/// Nothing is raised when the fixture's ruleset turns timeout notifications off, when
		/// timeouts are counted by half, or when Events is null.
		/// </summary>
		private void NotifyFinalTwoMinutesAdjustment()
		{
			var isTimeoutNotificationsEnabled = _gameRulesetProvider.GetGameRuleset(FixtureId).Game.Configuration.AreTimeoutNotificationsEnabled;
			if (!isTimeoutNotificationsEnabled)
			{
				return;
			}

			if (_gameRules.TimeoutCountingStyle == TimeoutCountingStyleDto.Half)
			{
				return;
			}

			Events?.RaiseFinalTwoMinutesAdjustment();
		}

		/// <summary>
		/// Returns without raising anything when notifications are off, no team is given, timeouts
		/// are counted by half, or GetTeam finds no team.
		/// </summary>
		public void NotifyIfLastTimeout(TeamIdDto? teamId)
		{
			var isTimeoutNotificationsEnabled = _gameRulesetProvider.GetGameRuleset(FixtureId).Game.Configuration.AreTimeoutNotificationsEnabled;
			if (!isTimeoutNotificationsEnabled)
			{
				return;
			}
			if (!teamId.HasValue)
			{
				return;
			}

			if (_gameRules.TimeoutCountingStyle == TimeoutCountingStyleDto.Half)
			{
				return;
			}

			var team = GetTeam(teamId.Value);

			if (team == null)
			{
				return;
			}

			// Full is checked first and returns, so when both kinds are at zero only the Full
			// event is raised. Example: with Full and Short allowed, 0 full and 2 short left gives
			// Full; 1 full and 0 short gives Short.
			if (_gameRules.AvailableTimeoutTypes.Contains(ActionSubtypeDto.Full) && team.Scoreboard.LeftFullTimeoutsCount == 0)
			{
				Events?.RaiseLastTimeOutReached(team.Id, TimeOutSubtype.Full);
				return;
			}

			if (_gameRules.AvailableTimeoutTypes.Contains(ActionSubtypeDto.Short) && team.Scoreboard.LeftShortTimeoutsCount == 0)
			{
				Events?.RaiseLastTimeOutReached(team.Id, TimeOutSubtype.Short);
			}
		}

		/// <summary>
		/// Appends a challenge via AddGameAction rather than at a position, passing the ruleset's
		/// HeadCoachChallenge rule to the view model. Timeouts are then recounted with
		/// RecalculateTimeouts instead of an insert call, and challenge counts are refreshed.
		/// </summary>
		public void AddHeadCoachChallenge(int headCoachChallengeId, GameActionTimeInfoDto actionTime, TeamIdDto teamId)
		{
			var maxChallengesRule = _gameRulesetProvider.GetGameRuleset(FixtureId).HeadCoachChallenge;

			var challenge = new HeadCoachChallengeViewModel(
				headCoachChallengeId,
				actionTime.ToHubInGameTime(),
				teamId,
				maxChallengesRule);
			AddGameAction(challenge);

			_timeoutsCalculator.RecalculateTimeouts(IsInFinalTwoMinutes());
			UpdateScoreboardsFromTimeoutsCalculator();
			UpdateScoreboardAndRaiseChanged();
		}

		/// <summary>
		/// Changes only the subtype and raises a container update; the calculator and scoreboards
		/// are left as they are.
		/// </summary>
		public void UpdateHeadCoachChallengeType(int headCoachChallengeId, HeadCoachChallengeSubTypeDto subType)
		{
			var challenge = _actions.GetAction<HeadCoachChallengeViewModel>(headCoachChallengeId);
			challenge.SubType = subType.ToHubChallengeSubtype();
			RaiseContainerUpdated(challenge.Container);

		}

		/// <summary>
		/// Like the subtype update, only the outcome changes and only the container is refreshed.
		/// </summary>
		public void UpdateHeadCoachChallengeOutcome(int headCoachChallengeId, HeadCoachChallengeOutcomeDto outcome)
		{
			var challenge = _actions.GetAction<HeadCoachChallengeViewModel>(headCoachChallengeId);
			challenge.Outcome = outcome.ToHubChallengeOutcome();
			RaiseContainerUpdated(challenge.Container);
		}

		/// <summary>
		/// Positioned counterpart of AddHeadCoachChallenge that also sets outcome and optional
		/// subtype at creation.
		/// </summary>
		public void InsertHeadCoachChallenge(
			GameActionRelativePositionDto position,
			int headCoachChallengeId,
			GameActionTimeInfoDto actionTime,
			TeamIdDto teamId,
			HeadCoachChallengeOutcomeDto outcome,
			HeadCoachChallengeSubTypeDto? subType)
		{
			var maxChallengesRule = _gameRulesetProvider.GetGameRuleset(FixtureId).HeadCoachChallenge;

			var challengeViewModel = new HeadCoachChallengeViewModel(
				headCoachChallengeId,
				actionTime.ToHubInGameTime(),
				teamId,
				outcome.ToHubChallengeOutcome(),
				subType.ToHubChallengeSubtype(),
				maxChallengesRule);
			InsertGameAction(challengeViewModel, position);
			var headCoachChallenge = new HeadCoachChallenge(headCoachChallengeId, teamId, new Basketball.Aggregators.Common.Period(actionTime.Period.Number, actionTime.Period.IsOvertime), actionTime.GameTime);
			_timeoutsCalculator.RecalculateTimeouts(IsInFinalTwoMinutes());
			UpdateScoreboardsFromTimeoutsCalculator();
			UpdateScoreboardAndRaiseChanged();
		}

		/// <summary>
		/// Rewrites time, team, outcome and subtype, checks whether the container must move, then
		/// recounts timeouts and challenges.
		/// </summary>
		public void EditHeadCoachChallenge(
			int headCoachChallengeId,
			GameActionTimeInfoDto actionTime,
			TeamIdDto teamId,
			HeadCoachChallengeOutcomeDto outcome,
			HeadCoachChallengeSubTypeDto? subType)
		{
			var challenge = _actions.GetAction<HeadCoachChallengeViewModel>(headCoachChallengeId);
			var originalPeriodTimeMilliseconds = challenge.Container.GameTime.PeriodTimeInMilliseconds;

			challenge.InGameTime = actionTime.ToHubInGameTime();
			challenge.TeamId = teamId;
			challenge.Outcome = outcome.ToHubChallengeOutcome();
			challenge.SubType = subType.ToHubChallengeSubtype();
			RaiseContainerUpdated(challenge.Container);
			if (originalPeriodTimeMilliseconds != null)
			{
				RaiseContainerMoveIfNeeded(originalPeriodTimeMilliseconds.Value, challenge.Container);
			}
			var shallowChallenge = new HeadCoachChallenge(headCoachChallengeId, teamId, new Basketball.Aggregators.Common.Period(actionTime.Period.Number, actionTime.Period.IsOvertime), actionTime.GameTime);
			_timeoutsCalculator.RecalculateTimeouts(IsInFinalTwoMinutes());
			UpdateScoreboardsFromTimeoutsCalculator();
			UpdateScoreboardAndRaiseChanged();
		}

		/// <summary>
		/// Only the time changes; team, outcome and subtype keep their values.
		/// </summary>
		public void SetHeadCoachChallengePeriodTime(
			int headCoachChallengeId,
			GameActionTimeInfoDto actionTime)
		{
			var challenge = _actions.GetAction<HeadCoachChallengeViewModel>(headCoachChallengeId);
			var originalPeriodTimeMilliseconds = challenge.Container.GameTime.PeriodTimeInMilliseconds;

			challenge.InGameTime = actionTime.ToHubInGameTime();
			RaiseContainerUpdated(challenge.Container);
			if (originalPeriodTimeMilliseconds != null)
			{
				RaiseContainerMoveIfNeeded(originalPeriodTimeMilliseconds.Value, challenge.Container);
			}
			var headCoachChallenge = new HeadCoachChallenge(headCoachChallengeId, challenge.TeamId, new Basketball.Aggregators.Common.Period(challenge.InGameTime.Period.Number,challenge.InGameTime.Period.IsOvertime), challenge.InGameTime.PeriodTime.Time);
			_timeoutsCalculator.RecalculateTimeouts(IsInFinalTwoMinutes());
			UpdateScoreboardsFromTimeoutsCalculator();
			UpdateScoreboardAndRaiseChanged();
		}

		/// <summary>
		/// Remaining challenges are taken from the per-period counts for the fixture and applied to
		/// each team before one scoreboard change event.
		/// </summary>
		private void UpdateScoreboardAndRaiseChanged()
		{
			var challengesPerPeriod = _headCoachChallengeCountingService.GetChallengesPerPeriod(FixtureId).ToArray();
			SetHeadCoachChallengesLeft(_team1, challengesPerPeriod.GetTeamRemainingChallenges(TeamIdDto.Team1));
			SetHeadCoachChallengesLeft(_team2, challengesPerPeriod.GetTeamRemainingChallenges(TeamIdDto.Team2));
			RaiseScoreBoardsChanged();
		}

		/// <summary>
		/// A scoreboard whose HeadCoachChallengesLeft has no value keeps it empty; the count is
		/// written only where the scoreboard already tracks challenges.
		/// </summary>
		private void SetHeadCoachChallengesLeft(Team team, int headCoachChallengesLeft)
		{
			if (!team.Scoreboard.HeadCoachChallengesLeft.HasValue)
			{
				return;
			}
			team.SetHeadCoachChallengesLeft(headCoachChallengesLeft);
		}

		/// <summary>
		/// A container whose time is now null also counts as different from the old value, so a
		/// move is requested.
		/// </summary>
		private void RaiseContainerMoveIfNeeded(int originalPeriodTimeMilliseconds, ActionContainerViewModel container)
		{
			if (originalPeriodTimeMilliseconds != container.GameTime.PeriodTimeInMilliseconds)
			{
				RaiseContainerMove(container.Id);
			}
		}

		/// <summary>
		/// GetContainerReorderInfo decides; the move event is raised only when HasToBeReordered is
		/// set.
		/// </summary>
		private void RaiseContainerMove(int containerId)
		{
			var containerReorderInfoModel = GetContainerReorderInfo(containerId);

			if (containerReorderInfoModel.HasToBeReordered)
			{
				Events?.RaiseContainersShouldBeMoved(containerReorderInfoModel);
			}

		}

		/// <summary>
		/// An unknown id is ignored. The action leaves the action lookup first, then its container,
		/// and the follow-up work depends on its type.
		/// </summary>
		public void RemoveGameAction(int gameActionId)
		{
			var action = _actions.TryGetAction(gameActionId);
			if (action == null)
			{
				return;
			}

			_actions.RemoveAction(gameActionId);
			var container = action.Container;

			if (action is TurnoverViewModel turnover)
			{
				AllowNoReboundOnShotClockViolation(turnover, true);
			}

			if (action is ScoringActionViewModel scoringAction)
			{
				// Scoring actions are removed inside TrackScores, and the container is cast to
				// ScoringActionContainerViewModel; scores are refreshed only for a made shot and
				// shot markers only when the action is in the current period.
				_actionsLog.TrackScores((ScoringActionContainerViewModel)container, x => x.RemoveAction(scoringAction));
				if (container.IsEmpty())
				{
					_actionsLog.RemoveContainer(container, true);
				}
				if (scoringAction.Succeeded)
				{
					UpdateScoresOnScoreboard();
				}
				if (_gameTime.Period.IsPeriodNumber(action.InGameTime.Period))
				{
					UpdateShotMarkers();
				}
			}
			else
			{
				container.RemoveAction(action);
				if (container.IsEmpty())
				{
					_actionsLog.RemoveContainer(container, true);
				}
			}

			// The container may just have been removed from the log, so an update is raised only
			// while it still holds actions.
			if (!container.IsEmpty())
			{
				RaiseContainerUpdated(container);
			}

			// Removing a foul also unlinks it: a free-throw container with no shots is removed,
			// otherwise it keeps its shots and loses its foul and fouled player; a compensation
			// foul link is cleared on both fouls.
			if (action is FoulViewModel foul)
			{
				var freeThrowContainer = _actionsLog.FindContainer<FreeThrowContainerViewModel>(x => x.Foul == foul);
				var foulContainer = (FoulContainerViewModel)foul.Container;
				if (freeThrowContainer != null)
				{
					if (!freeThrowContainer.GetShotIds().Any())
					{
						_actionsLog.RemoveContainer(freeThrowContainer, true);
					}
					else
					{
						freeThrowContainer.Foul = null;
						freeThrowContainer.FoulOnPlayerId = null;
						RaiseContainerUpdated(freeThrowContainer);
					}
				}
				if (foulContainer.CompensationFoul != null)
				{
					((FoulContainerViewModel)foulContainer.CompensationFoul.Container).CompensationFoul = null;
					foulContainer.CompensationFoul = null;
				}
			}
			else if (action is TimeOutViewModel)
			{
				_timeoutsCalculator.RemoveTimeout(action.Id, IsInFinalTwoMinutes());
				UpdateScoreboardsFromTimeoutsCalculator();
				RaiseScoreBoardsChanged();
			}
			else if (action is HeadCoachChallengeViewModel)
			{
				_timeoutsCalculator.RecalculateTimeouts(IsInFinalTwoMinutes());
				UpdateScoreboardsFromTimeoutsCalculator();
				RaiseScoreBoardsChanged();
			}

			// After any removal, a made shot in the last container sets the and-one situation from
			// that shot.
			if (_actionsLog.FindLastContainer() is ShotContainerViewModel lastShotContainer)
			{
				var lastShot = lastShotContainer.Shot;
				if (lastShot != null && lastShot.Succeeded)
				{
					SetAndOneSituationDetails(lastShot.TeamId, lastShot.FieldLocation, lastShot.Player?.Id, lastShot.Id);
				}
			}

			// Period number and overtime flag are null when the removed action has no in-game
			// time.
			AllowNoReboundForLastShot(action.InGameTime?.Period?.Number, action.InGameTime?.Period?.IsOvertime);
			AllowReboundByNextAction(action.InGameTime?.Period?.Number, action.InGameTime?.Period?.IsOvertime);

			// Challenge counts are refreshed after the rebound handling above, once the calculator
			// has already recounted.
			if (action is HeadCoachChallengeViewModel)
			{
				UpdateScoreboardAndRaiseChanged();
			}
			if (action is ParticipationViewModel)
			{
				RecalculateParticipations();
			}
		}

		/// <summary>
		/// Actions that are not IConfirmableAction are ignored, and a container update is raised
		/// only when the action has a container.
		/// </summary>
		public void OnActionConfirmed(int gameActionId)
		{
			var action = _actions.GetAction<ActionViewModel>(gameActionId);
			if (action is not IConfirmableAction confirmableAction)
			{
				return;
			}

			confirmableAction.IsConfirmed = true;
			if (action.Container != null)
			{
				RaiseContainerUpdated(action.Container);
			}
		}

		/// <summary>
		/// Actions that are not IHoldable are ignored.
		/// </summary>
		public void OnActionOnHoldChanged(int gameActionId, bool isOnHold)
		{
			var action = _actions.GetAction<ActionViewModel>(gameActionId);
			if (action is not IHoldable holdable)
			{
				return;
			}

			holdable.IsOnHold = isOnHold;
			RaiseContainerUpdated(action.Container);
		}

		/// <summary>
		/// A null clock time clears the period time; otherwise the milliseconds are cut to an int,
		/// so 1500.7 ms becomes 1500.
		/// </summary>
		public void ModifyGameActionInGameTime(int gameActionId, TimeSpan? gameClockTime)
		{
			var action = _actions.GetAction(gameActionId);
			var originalPeriodTimeMilliseconds = action.Container.GameTime.PeriodTimeInMilliseconds;

			action.InGameTime.PeriodTimeInMilliseconds = (int?)gameClockTime?.TotalMilliseconds;
			RaiseContainerUpdated(action.Container);
			if (originalPeriodTimeMilliseconds != null)
			{
				RaiseContainerMoveIfNeeded(originalPeriodTimeMilliseconds.Value, action.Container);
			}
		}

		/// <summary>
		/// Field goals are handled apart because moving a shot can change its value; other actions
		/// just take the new location.
		/// </summary>
		public void ModifyGameActionFieldLocation(int gameActionId, CourtLocationInfoDto location)
		{
			var action = _actions.GetAction(gameActionId);
			var locationViewModel = location.ToHubActionPosition();

			if (action is FieldGoalViewModel shot)
			{
				// Worked out before the location changes: a made shot moved from a 2-point to a
				// 3-point spot gives 2 != 3, so the scoreboard score is refreshed.
				var scoreChanged = shot.Succeeded && shot.FieldLocation?.ScoringPoints != locationViewModel.ScoringPoints;

				// When TrackScores returns false the container update is raised here instead.
				if (!_actionsLog.TrackScores((ShotContainerViewModel)shot.Container, _ => shot.FieldLocation = locationViewModel))
				{
					RaiseContainerUpdated(shot.Container);
				}
				if (scoreChanged)
				{
					UpdateScoresOnScoreboard();
				}
				// Shot markers are refreshed for every moved field goal, whatever its period.
				UpdateShotMarkers();
				return;
			}

			action.FieldLocation = locationViewModel;
			RaiseContainerUpdated(action.Container);
		}
	}
}
