/*
 * Applies externally calculated foul totals to both teams' scoreboards, players and team members,
 * then raises update events so listeners see one consistent state. It checks whether a team sits
 * on the last foul before the bonus, re-runs action flagging over the action log, and sets
 * no-rebound permissions on shots. All of it works on the shared _team1, _team2 and _actionsLog
 * state, reads thresholds from the fixture's ruleset and publishes through Events, which may be
 * null. NotifyIfLastFoulBeforeBonus reads the scoreboard value that UpdateFouls last wrote, so it
 * reflects whatever counts were applied before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets.Extensions;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
	public sealed partial class MatchValue : AggregatedValueBase, IDisposable
	{
		/// <summary>
		/// Two times match when both are null, never when only one is, and never across different
		/// periods or overtime flags. Within the same period, a missing clock on either side counts
		/// as a match; otherwise both clocks are compared after RoundedForMoving, so values that
		/// round the same are treated as equal.
		/// </summary>
		private static bool AreGameTimesEqualForMoving(InGameTimeViewModel x, InGameTimeViewModel y)
		{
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

			if (x.PeriodTimeInMilliseconds.HasValue == false || y.PeriodTimeInMilliseconds.HasValue == false)
			{
				return true;
			}

			TimeSpan gameTimeOfX = TimeSpan.FromMilliseconds(x.PeriodTimeInMilliseconds.Value);
			TimeSpan gameTimeOfY = TimeSpan.FromMilliseconds(y.PeriodTimeInMilliseconds.Value);
			return gameTimeOfX.RoundedForMoving() == gameTimeOfY.RoundedForMoving();
		}

		private void RaiseMatchConfigurationUpdated(MatchConfigurationModel config)
		{
			// With no Events subscriber object the notification is simply skipped.
			Events?.RaiseMatchConfigurationUpdated(config);
		}

		#region Fouls

		public FoulContainerViewModel GetFoul(int gameActionId)
		{
			return _actionsLog.GetContainer<FoulContainerViewModel>(f => f.Foul.Id == gameActionId);
		}

		public FoulContainerViewModel[] GetAllFouls()
		{
			return _actionsLog.GetContainers().OfType<FoulContainerViewModel>().ToArray();
		}

		#region Calculator

		/// <summary>
		/// Overwrites every foul-related value for both teams from the calculated model rather than
		/// adding to it. Players or members missing from the model's dictionaries end up with zero
		/// counts and empty foul lists. Events are raised only after all writes, so no listener
		/// sees a half-updated team.
		/// </summary>
		public void UpdateFouls(CalculatedFoulsModel calculatedFoulsModel)
		{
			// TeamFoulsCountForBonus is kept apart from the total; only the bonus count is
			// compared against the ruleset thresholds in NotifyIfLastFoulBeforeBonus.
			_team1.Scoreboard.TeamFoulsCountForBonus = calculatedFoulsModel.Team1FoulsCount;
			_team1.Scoreboard.TotalTeamFoulsCount = calculatedFoulsModel.Team1TotalFoulsCount;

			_team2.Scoreboard.TeamFoulsCountForBonus = calculatedFoulsModel.Team2FoulsCount;
			_team2.Scoreboard.TotalTeamFoulsCount = calculatedFoulsModel.Team2TotalFoulsCount;

			#region Player foul stuff

			UpdatePlayerFoulsCounts(_team1.Players, calculatedFoulsModel.Team1PlayersFoulsCounts);
			UpdatePlayerFoulsCounts(_team2.Players, calculatedFoulsModel.Team2PlayersFoulsCounts);

			UpdatePlayerFouls(_team1.Players, calculatedFoulsModel.Team1PlayersFouls);
			UpdatePlayerFouls(_team2.Players, calculatedFoulsModel.Team2PlayersFouls);

			#endregion

			#region Coach foul stuff

			UpdateTeamMemberFouls(_team1.Members, calculatedFoulsModel.Team1CoachFouls);
			UpdateTeamMemberFouls(_team2.Members, calculatedFoulsModel.Team2CoachFouls);

			#endregion

			#region Ejections

			// Ejection and disqualification run after the counts so their messages and events
			// follow the same update; each compares against the previous state to raise events
			// only on a change.
			UpdatePlayerFouledOutStatus(_team1.Players, calculatedFoulsModel.Team1PlayersEjected);
			UpdatePlayerFouledOutStatus(_team2.Players, calculatedFoulsModel.Team2PlayersEjected);

			UpdateTeamMemberDisqualified(_team1.Members, calculatedFoulsModel.Team1CoachesDisqualified);
			UpdateTeamMemberDisqualified(_team2.Members, calculatedFoulsModel.Team2CoachesDisqualified);

			#endregion

			// Each notification sends the full player or member array of one team, not just the
			// changed entries.
			NotifyPlayersUpdated(TeamIdDto.Team1);
			NotifyPlayersUpdated(TeamIdDto.Team2);
			NotifyTeamMembersUpdated(TeamIdDto.Team1);
			NotifyTeamMembersUpdated(TeamIdDto.Team2);
			RaiseScoreBoardsChanged();
		}

		/// <summary>
		/// Returns without notifying when no foul container or foul is found, or when the foul's
		/// subtype is in the ruleset's list of subtypes that do not count toward team fouls.
		/// </summary>
		public void NotifyIfLastFoulBeforeBonus(int foulId)
		{
			FoulContainerViewModel foulContainer = GetFoul(foulId);
			if (foulContainer?.Foul == null)
			{
				return;
			}

			// The ruleset subtypes are mapped to the hub's FoulSubtype so that In compares values
			// of the same enum type.
			IQueryable<FoulSubtype> foulSubtypesNotCountingTowardTeamFouls = _gameRulesetProvider
				.GetGameRuleset(FixtureId)
				.Foul.FoulsNotCountedTowardTeamFouls.Get<QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions.FoulSubtype[]>(GeneralGameInfo)
				.Select(foulSubtype => foulSubtype.ToHubFoulSubtype())
				.AsQueryable();

			bool isEjection = foulContainer.Foul.Subtype.In(foulSubtypesNotCountingTowardTeamFouls);
			if (isEjection)
			{
				return;
			}

			NotifyIfLastFoulBeforeBonus(foulContainer.Foul.TeamId);
		}

		/// <summary>
		/// Fires only when the team's bonus foul count equals the threshold exactly, so it triggers
		/// once at that count and not again above it. Example: with one-and-one enabled and a
		/// one-and-one threshold of 6, a count of 6 raises the event and 7 does not. The two checks
		/// depend on opposite values of the one-and-one flag, so at most one event is raised per
		/// call.
		/// </summary>
		public void NotifyIfLastFoulBeforeBonus(TeamIdDto? teamId)
		{
			if (teamId == null)
			{
				return;
			}

			IGameRuleset ruleset = _gameRulesetProvider.GetGameRuleset(FixtureId);
			bool isOneAndOneFreeThrowsEnabled   = ruleset.Foul.IsOneAndOneFreeThrowsEnabled         .Get<bool>(GeneralGameInfo);
			int  numberOfFoulsBeforeOneAndOne   = ruleset.Foul.NumberOfTeamFoulsBeforeOneAndOne     .Get<int> (GeneralGameInfo);
			int  numberOfFoulsBeforeBonus       = ruleset.Foul.FoulsPerTeamBeforeBonus              .Get<int> (GeneralGameInfo);

			Team team = GetTeam(teamId.Value);

			if (team != null & isOneAndOneFreeThrowsEnabled && team.Scoreboard.TeamFoulsCountForBonus == numberOfFoulsBeforeOneAndOne)
			{
				Events?.RaiseLastFoulBeforeBonusReached(team.Id);
			}

			if (team != null && !isOneAndOneFreeThrowsEnabled && team.Scoreboard.TeamFoulsCountForBonus == numberOfFoulsBeforeBonus)
			{
				Events?.RaiseLastFoulBeforeBonusReached(team.Id);
			}
		}

		#endregion

		/// <summary>
		/// TryGetValue leaves foulsCount at 0 when the player is absent, which resets that player's
		/// count.
		/// </summary>
		static void UpdatePlayerFoulsCounts(IEnumerable<PlayerViewModel> players, IReadOnlyDictionary<long, int> teamPlayersFoulsCounts)
		{
			foreach (PlayerViewModel player in players)
			{
				teamPlayersFoulsCounts.TryGetValue(player.Id, out int foulsCount);
				player.FoulsCount = foulsCount;
			}
		}

		/// <summary>
		/// Rebuilds each player's foul notation list from the model; a player with no entry gets an
		/// empty array, never null.
		/// </summary>
		static void UpdatePlayerFouls(IEnumerable<PlayerViewModel> players,
			IReadOnlyDictionary<long, FoulNotationModel[]> playersScoresheetFouls)
		{
			foreach (PlayerViewModel player in players)
			{
				if (playersScoresheetFouls.TryGetValue(player.Id, out FoulNotationModel[] scoresheetFouls))
				{
					player.Fouls = scoresheetFouls
						.Select(x => new FoulNotationViewModel(x.Type.ToHubFoulNotationType(), x.FreeThrowsCount.ToHubSimplifiedFoulFreeThrowsCount(), new Period(x.Period.Number, x.Period.IsOvertime)))
						.ToArray();
				}
				else
				{
					player.Fouls = Array.Empty<FoulNotationViewModel>();
				}
			}
		}

		/// <summary>
		/// Same conversion as for players, applied to team members such as coaches.
		/// </summary>
		static void UpdateTeamMemberFouls(List<TeamMemberViewModel> teamMembers, Dictionary<long, FoulNotationModel[]> teamMembersFouls)
		{
			foreach (TeamMemberViewModel teamMember in teamMembers)
			{
				if (teamMembersFouls.TryGetValue(teamMember.Id, out FoulNotationModel[] scoresheetFouls))
				{
					teamMember.Fouls = scoresheetFouls
						.Select(x => new FoulNotationViewModel(x.Type.ToHubFoulNotationType(), x.FreeThrowsCount.ToHubSimplifiedFoulFreeThrowsCount(), new Period(x.Period.Number, x.Period.IsOvertime)))
						.ToArray();
				}
				else
				{
					teamMember.Fouls = Array.Empty<FoulNotationViewModel>();
				}
			}
		}

		/// <summary>
		/// Each player is first reset to not fouled out with an empty reason, then marked again
		/// only if the model gives a reason other than None. The ejection event is raised only when
		/// the player was not fouled out before and raiseEjectionNotification is true, so repeated
		/// updates do not repeat it. The message format receives the shirt number as its first
		/// argument and the full name as its second.
		/// </summary>
		void UpdatePlayerFouledOutStatus(IEnumerable<PlayerViewModel> players, IReadOnlyDictionary<long, EjectionReason> playersEjected, bool raiseEjectionNotification = true)
		{
			foreach (PlayerViewModel player in players)
			{
				bool wasPlayerFouledOut = player.MaximumCountOfFoulsPerGameReached;
				player.FouledOutReason = string.Empty;
				player.MaximumCountOfFoulsPerGameReached = false;

				if (playersEjected.TryGetValue(player.Id, out EjectionReason reason) && reason != EjectionReason.None)
				{
					player.MaximumCountOfFoulsPerGameReached = true;
					player.FouledOutReason = string.Format(GetEjectionReasonMessage(reason), player.ShirtNumber, player.FullName);
					if (!wasPlayerFouledOut && raiseEjectionNotification)
					{
						Events?.RaisePlayerEjected(player.TeamId, player, reason.ToHubEjectionReason());
					}
				}
			}
		}

		/// <summary>
		/// Disqualified is replaced on every call from the list, so a member absent from it is
		/// cleared without any event; an event is raised only on the change from not disqualified
		/// to disqualified.
		/// </summary>
		void UpdateTeamMemberDisqualified(IEnumerable<TeamMemberViewModel> teamMembers, IReadOnlyList<long> coachesDisqualified)
		{
			foreach (TeamMemberViewModel member in teamMembers)
			{
				bool wasMemberDisqualified = member.Disqualified;
				member.Disqualified = coachesDisqualified.Contains(member.Id);

				if (member.Disqualified && !wasMemberDisqualified)
				{
					Events?.RaiseTeamMemberDisqualified(member);
				}
			}
		}

		void NotifyPlayersUpdated(TeamIdDto teamId)
		{
			Team team = GetTeam(teamId);
			Events?.RaisePlayersUpdated(team.Id, team.Players.ToArray());
		}

		void NotifyTeamMembersUpdated(TeamIdDto teamId)
		{
			Team team = GetTeam(teamId);
			Events?.RaiseTeamMembersUpdated(team.Id, team.Members.ToArray());
		}

		/// <summary>
		/// Maps an ejection reason to its resource format string; None gives an empty string and
		/// any unlisted value throws ArgumentOutOfRangeException.
		/// </summary>
		private static string GetEjectionReasonMessage(QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking.EjectionReason reason)
		{
			switch (reason)
			{
				case EjectionReason.None:
					return string.Empty;
				case EjectionReason.TechnicalMaxCount:
					return Resources.Player_Fouled_Out_TechnicalMaxCount;
				case EjectionReason.UnsportsmanlikeMaxCount:
					return Resources.Player_Fouled_Out_UnsportsmanlikeMaxCount;
				case EjectionReason.OneTechnicalAndOneUnsportsmanlike:
					return Resources.Player_Fouled_Out_OneTechnicalAndOneUnsportsmanlike;
				case EjectionReason.Disqualified:
					return Resources.Player_Fouled_Out_Disqualified;
				case EjectionReason.MaxFoulCount:
					return Resources.Player_Fouled_Out_MaxFoulCount;
				case EjectionReason.TwoPlayerTechnical:
					return Resources.Player_Fouled_Out_2PlayerTechnical;
				case EjectionReason.OneAAndTwoBRule:
					return Resources.Player_Fouled_Out_1AAnd2BRule;
				case EjectionReason.ThreeBRule:
					return Resources.Player_Fouled_Out_3BRule;
				case EjectionReason.TwoARule:
					return Resources.Player_Fouled_Out_2ARule;
				case EjectionReason.FlagrantTwo:
					return Resources.Player_Fouled_Out_Flagrant2;
				case EjectionReason.Fighting:
					return Resources.Player_Fouled_Out_Fighting;
				case EjectionReason.CoachTechnicalMaxCount:
					return Resources.Coach_Fouled_Out_BenchTechnicalMaxCount;
				case EjectionReason.TwoBOneCRule:
					return Resources.Coach_Fouled_Out_CoachTechnicalMaxCount;
				case EjectionReason.BenchTechnicalMaxCount:
					return Resources.Coach_Fouled_Out_2B1CTechnicals;
				case EjectionReason.PlayerAsCoachDisqualification:
					return Resources.Player_Fouled_Out_PlayerAsCoach;
				case EjectionReason.TechnicalCategory1MaxCount:
					return Resources.Player_Fouled_Out_TechnicalMaxCount;
				case EjectionReason.FlagrantMaxCount:
					return Resources.Player_Fouled_Out_FlagrantMaxCount;
				case EjectionReason.OneTechnicalCategory1AndOneFlagrant:
					return Resources.Player_Fouled_Out_TechnicalCat1AndFlagrantMaxCount;
				case EjectionReason.FlagrantAndTechnical:
					return Resources.Player_Fouled_Out_FlagrantAndTechnical;
				default:
					throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
			}
		}

		#endregion

		#region Flagging

		/// <summary>
		/// Does nothing on an empty log; otherwise re-flags every action from the first container
		/// onward and then re-flags substitutions.
		/// </summary>
		private void RecalculateAllFlagsFromStart()
		{
			ActionContainerViewModel firstContainer = _actionsLog.FindFirstContainer();

			if (firstContainer != null)
			{
				RecalculateFlags(firstContainer.Id);
				RecalculateSubstitutionFlags();
			}
		}

		/// <summary>
		/// Skipped while rebootstrapping. A fresh MatchContext captures the current teams, log and
		/// foul tracker; the flagger returns ids of containers whose flags changed, and these are
		/// sent in one batched event only when at least one changed.
		/// </summary>
		private void RecalculateFlags(int fromContainerId)
		{
			if (IsRebootstrapping)
			{
				return;
			}

			ActionContainerViewModel tobeContainer = _actionsLog.GetContainer(fromContainerId);
			var ctx = new MatchContext(FixtureId, _team1, _team2, _actionsLog, GeneralGameInfo, _foulTracker);
			HashSet<int> updatedTobeIds = _actionsFlagger.ReFlagActions(tobeContainer, ctx);

			if (updatedTobeIds.Count > 0)
			{
				Events?.RaiseActionsUpdated(updatedTobeIds.Select(cId => _actionsLog.GetContainer(cId)).ToArray());
			}
		}

		/// <summary>
		/// Same pattern as RecalculateFlags but over substitutions only, with no starting
		/// container.
		/// </summary>
		private void RecalculateSubstitutionFlags()
		{
			if (IsRebootstrapping)
			{
				return;
			}

			var ctx = new MatchContext(FixtureId, _team1, _team2, _actionsLog, GeneralGameInfo, _foulTracker);
			HashSet<int> updatedTobeIds = _actionsFlagger.ReFlagSubstitutions(ctx);

			if (updatedTobeIds.Count > 0)
			{
				Events?.RaiseActionsUpdated(updatedTobeIds.Select(cId => _actionsLog.GetContainer(cId)).ToArray());
			}
		}

		#endregion

		#region No Rebound

		/// <summary>
		/// Only shot-clock turnovers inside a turnover container, with no-rebound enabled in the
		/// ruleset, affect the nearest preceding shot container; any other case returns before
		/// touching it. The shot's turnover permission is reset to false first, then set true only
		/// when the shot has no rebound, the turnover is not being removed, and the turnover team
		/// equals the shooting team. The update event is raised even when the value did not change.
		/// </summary>
		private void AllowNoReboundOnShotClockViolation(TurnoverViewModel turnover, bool isRemoving = false)
		{
			if (_gameRulesetProvider.GetGameRuleset(FixtureId).Game.IsNoReboundEnabled == false)
			{
				return;
			}

			if ((turnover.Container is TurnoverContainerViewModel) == false)
			{
				return;
			}

			if (turnover.Subtype != TurnoverSubtype.ShotClock)
			{
				return;
			}

			ShotContainerViewModel shotContainer = _actionsLog.FindPreviousContainer<ShotContainerViewModel>(turnover.Container.Id);

			if (shotContainer == null)
			{
				return;
			}

			shotContainer.IsNoReboundAllowedByTurnover = false;

			if (shotContainer.Rebound == null && isRemoving == false)
			{
				shotContainer.IsNoReboundAllowedByTurnover = turnover.TeamId == shotContainer.Shot.TeamId;
			}

			Events?.RaiseActionUpdated(shotContainer);
		}

		/// <summary>
		/// Both period values are required; a null in either returns immediately.
		/// </summary>
		private void AllowNoReboundForLastShot(int? periodNumber, bool? isOvertime)
		{
			if (periodNumber == null || isOvertime == null)
				return;

			if (_gameRulesetProvider.GetGameRuleset(FixtureId).Game.IsNoReboundEnabled == false)
			{
				return;
			}

			// Workout last shot.   Don't include container types which will always need to exist as the last container.
			var everythingAfterStartOfPeriod = _actionsLog.GetPeriodContainersOrderedByOrderNumber(periodNumber.Value, isOvertime.Value)
				.SkipWhile(c => c.Type.In(ContainerType.PeriodEnd, ContainerType.GameEnd, ContainerType.EarlyGameEnd, ContainerType.FinalBox))
				.ToArray();

			// The first container left after skipping end-of-period and end-of-game markers is the
			// candidate; if it is not a scoring action container, the cast yields null, no shot
			// receives the flag, and the loop below clears the flag on all of them.
			var lastShotOrFreeThrow = everythingAfterStartOfPeriod.FirstOrDefault() as ScoringActionContainerViewModel;
			if (lastShotOrFreeThrow != null)
			{
				// A null GameTime or null clock makes the lifted comparison false, so the flag is
				// not set. This step only ever sets the flag to true.
				if (lastShotOrFreeThrow.GameTime?.PeriodTimeInMilliseconds <= AllowNoReboundPeriodTimeLimitInMilliseconds)
				{
					lastShotOrFreeThrow.IsNoReboundAllowedByLastShotAndTime = true;

					RaiseContainerUpdated(lastShotOrFreeThrow);
				}
			}

			// Remove any previous no rebounds which shouldn't be set.
			foreach (var previousLastShotOrFreeThrow in everythingAfterStartOfPeriod.OfType<ScoringActionContainerViewModel>()
						 .Where(c => c.IsNoReboundAllowed))
			{
				// Every scoring container other than the candidate that currently allows no
				// rebound has its last-shot permission cleared and an update raised, so at most
				// one container per period keeps it.
				if (!ReferenceEquals(previousLastShotOrFreeThrow, lastShotOrFreeThrow))
				{
					previousLastShotOrFreeThrow.IsNoReboundAllowedByLastShotAndTime = false;
					RaiseContainerUpdated(previousLastShotOrFreeThrow);
				}
			}
		}

		#endregion
	}
}
