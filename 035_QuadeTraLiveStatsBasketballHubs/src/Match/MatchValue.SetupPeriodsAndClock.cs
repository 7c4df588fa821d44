/*
 * This partial class keeps the match's live view models in step with incoming roster, period,
 * clock and possession events. It merges player and staff lists into the team view models and
 * moves the current period through Pending, InProgress, Finished and Confirmed, stepping back
 * again on deletions. It also keeps the action log's period-start, period-end, jump-ball and
 * starting-five containers in line with that state. Most methods read the fixture's ruleset,
 * change _gameTime, the two team scoreboards or _actionsLog, and then notify through Events, which
 * may be null. StartPeriod expects the container that SetupPeriod added, and EditCurrentPeriod and
 * ConfirmCurrentPeriod expect the one FinishCurrentPeriod added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.FastBreak;
using QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services.Models;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;
using QuadeTra.LiveStats.Core;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public sealed partial class MatchValue : AggregatedValueBase, IDisposable
    {
        /// <summary>
        /// Converts the ruleset's turnover, foul, shot, challenge and signature options into the
        /// hub configuration model. Most conversions read GeneralGameInfo at call time, so the
        /// result follows whichever game info SetGeneralGameInfo last stored. The dead-ball rebound
        /// flag and the three signature lists are read without it.
        /// </summary>
        private MatchConfigurationModel GetMatchConfiguration(IGameRuleset gameRuleset)
        {
            return new MatchConfigurationModel()
            {
                TurnoverPlayerSubtypes = gameRuleset.Turnover.ToHubPersonalTurnovers(GeneralGameInfo),
                TurnoverTeamSubtypes = gameRuleset.Turnover.ToHubTeamTurnovers(GeneralGameInfo),
                PersonalFoulSubtypes = gameRuleset.Foul.ToHubPersonalFouls(GeneralGameInfo),
                TechnicalFoulSubtypes = gameRuleset.Foul.ToHubTechnicalFouls(GeneralGameInfo),
                TeamFoulSubtypes = gameRuleset.Foul.ToHubTeamTechnicalFouls(GeneralGameInfo),
                FoulSubtypesRequiringFoulOn = gameRuleset.Foul.ToHubRequiredFoulOnTypes(GeneralGameInfo),
                BenchTechnicalFoulSubtypes = gameRuleset.Foul.ToHubBenchTechnicalFouls(GeneralGameInfo),
                CoachTechnicalFoulSubtypes = gameRuleset.Foul.ToHubCoachTechnicalFouls(GeneralGameInfo),
                InsideThePaintFieldGoalSubtypes = gameRuleset.Shot.ToHubInsideThePaint(GeneralGameInfo),
                InsideThePaintFieldGoalEditingSubtypes = gameRuleset.Shot.ToHubInsideThePaintForEdit(GeneralGameInfo),
                OutsideThePaintFieldGoalSubtypes = gameRuleset.Shot.ToHubOutsideThePaint(GeneralGameInfo),
                QuickShotFieldGoalSubtypes = gameRuleset.Shot.ToHubQuickShot(GeneralGameInfo),
                ThreePointsFieldGoalSubtypes = gameRuleset.Shot.ToHubThreePoints(GeneralGameInfo),
                IsOneAndOneFreeThrowsEnabled = gameRuleset.Foul.IsOneAndOneFreeThrowsEnabled.Get<bool>(GeneralGameInfo),
                IsDeadBallReboundRegistrationEnabled = gameRuleset.Game.IsDeadBallReboundEnabled,
                FoulSubtypesWithNoFoulOn = gameRuleset.Foul.ToHubFoulsWithNoFoulOn(GeneralGameInfo),
                CompensationFoulSubtypes = gameRuleset.Foul.ToHubCompensationFouls(GeneralGameInfo),
                CompensationBenchFoulSubtypes = gameRuleset.Foul.ToHubCompensationBenchFouls(GeneralGameInfo),
                CompensationCoachFoulSubtypes = gameRuleset.Foul.ToHubCompensationCoachFouls(GeneralGameInfo),
                PregameFoulSubtypes = gameRuleset.Foul.ToHubPregameFouls(GeneralGameInfo),
                PeriodPendingFoulSubtypes = gameRuleset.Foul.ToHubPeriodPendingFouls(GeneralGameInfo),
                IsHeadCoachChallengeEnabled = gameRuleset.HeadCoachChallenge.HeadCoachChallengeIsEnabled.Get<bool>(GeneralGameInfo),
                AvailablePostGameSignatures = gameRuleset.Game.ToHubAvailablePostGameSignatures(),
                AvailableGameProtestSignatures = gameRuleset.Game.ToHubAvailableGameProtestSignatures(),
                AvailablePreGameSignatures = gameRuleset.Game.ToHubAvailablePreGameSignatures(),
                HeadCoachChallengeSubtypes = gameRuleset.HeadCoachChallenge.ToHubChallengeSubtypes(GeneralGameInfo)
            };
        }

        /// <summary>
        /// Merges the incoming players into the team's list, matching them by LiveStatsId. Players
        /// missing from the input are left untouched, so a partial list never removes anyone. Only
        /// an entry marked inactive removes a known player.
        /// </summary>
        public void SetPlayers(TeamIdDto teamId, IEnumerable<PlayerInfoDtoV2> players)
        {
            // An unspecified team has no list to merge into, so the call does nothing.
            if (teamId == TeamIdDto.Unspecified) { return; }

            var team = GetTeam(teamId);
            var updatedPlayers = new List<PlayerViewModel>();

            var changed = false;
            foreach (var player in players)
            {
                var vm = team.Players.FirstOrDefault(p => p.Id == player.Id.LiveStatsId);
                if (vm == null)
                {
                    // An unknown player who is also inactive would be added only to be removed, so
                    // the player is ignored.
                    if (!player.IsActive)  // Not present in game lineup, skipping
                    {
                        continue;
                    }
                    
                    team.Players.Add(new PlayerViewModel(teamId, player));
                    changed = true;
                    continue;
                }
                if (!player.IsActive)
                {
                    team.Players.Remove(vm);
                    changed = true;
                    continue;
                }

                // SportClass is compared with a 0.0001 tolerance, so 2.5 against 2.50005 counts as
                // unchanged. A difference in any other listed field, or in SportClass beyond that
                // tolerance, rewrites all the fields.
                if (player.Name != vm.Name ||
                    player.Surname != vm.Surname ||
                    player.InternationalName != vm.InternationalName ||
                    player.InternationalSurname != vm.InternationalSurname ||
                    player.IsCaptain != vm.IsCaptain ||
                    player.ShirtNumber != vm.ShirtNumber ||
                    player.License != vm.License ||
                    !DecimalPointHelpers.AreEqual((double?)player.SportClass, (double?)vm.SportClass, 0.0001))
                {
                    vm.Name = player.Name;
                    vm.Surname = player.Surname;
                    vm.InternationalName = player.InternationalName;
                    vm.InternationalSurname = player.InternationalSurname;
                    vm.ShirtNumber = player.ShirtNumber;
                    vm.SportClass = player.SportClass;
                    vm.IsCaptain = player.IsCaptain;
                    vm.License = player.License;

                    // Only edited players go to UpdatePlayerDetails. Added and removed players are
                    // not collected here, so their changes reach clients only through the
                    // players-updated event.
                    updatedPlayers.Add(vm);
                    changed = true;
                }
            }

            // Sorting and the action update both run even when nothing changed. Only the raising
            // of events depends on the changed flag.
            team.SortPlayers();

            var actions = _actions.UpdatePlayerDetails(teamId, updatedPlayers);
            var startingFive = _actionsLog.GetContainer<StartingFiveContainerViewModel>(c => c.Team == teamId);

            if (Events != null && changed)
            {
                Events.RaisePlayersUpdated(teamId, team.Players.ToArray());
                actions.ForEach(Events.RaiseActionUpdated);
                if (startingFive != null)
                {
                    // Shirt numbers may have just changed, so the starting-five container is
                    // re-ordered before it is sent again.
                    startingFive.OrderPlayersByShirtNumber();
                    Events.RaiseActionUpdated(startingFive);
                }
            }
        }

        /// <summary>
        /// Updates the team's staff members in one of two ways, depending on the match state.
        /// </summary>
        public void SetTeamMembers(TeamIdDto teamId, IEnumerable<TeamMemberInfoDtoV2> teamMembers)
        {
            if (teamId == TeamIdDto.Unspecified) { return; }

            var team = GetTeam(teamId);
            // An unknown team id returns a null team here, and the method stops.
            if (team == null)
            {
                return;
            }

            // Before the game starts, the list is rebuilt from scratch from the non-deleted
            // members. No event is raised in this case.
            if (MatchState == MatchStateDto.PreGame)
            {
                if (team.Members.Any())
                {
                    team.Members.Clear();
                }
                teamMembers.Where(m => !m.IsDeleted).ForEach(m => team.Members.Add(new TeamMemberViewModel(teamId, m)));
                return;
            }
            
            var changed = false;
            // During or after the game, members are merged one by one, matched by LiveStatsId. A
            // deleted flag removes the member, and a new id adds one. Members absent from the
            // input stay in the list.
            foreach (var teamMember in teamMembers)
            {
                var vm = team.Members.FirstOrDefault(m => m.Id == teamMember.Id.LiveStatsId);
                if (vm == null)
                {
                    if (teamMember.IsDeleted) continue; // Not present member, skipping

                    team.Members.Add(new TeamMemberViewModel(teamId, teamMember));
                    changed = true;
                    continue;
                }
                if (teamMember.IsDeleted)
                {
                    team.Members.Remove(vm);
                    changed = true;
                    continue;
                }
                
                // The view model's own Equals against the DTO decides whether Update is needed.
                if (!vm.Equals(teamMember))
                {
                    vm.Update(teamMember);
                    changed = true;
                    continue;
                }
            }

            if (Events != null && changed)
            {
                Events.RaiseTeamMembersUpdated(teamId, team.Members.ToArray());
            }
        }

        /// <summary>
        /// Prepares the next period in Pending state. It sets the shooting directions when the
        /// ruleset enables them and resets the clock. It may log a period-start container, resets
        /// the shot markers and moves the timeouts calculator on to the new period.
        /// </summary>
        public void SetupPeriod(PeriodInfoModel periodInfo, DateTime actualTimeUtc)
        {
            var gameRuleset = _gameRulesetProvider.GetGameRuleset(FixtureId);

            var period = new PeriodViewModel(periodInfo, PeriodStatus.Pending);

            if (gameRuleset.Game.IsShootingDirectionEnabled)
            {
                // Takes the directions currently on the two scoreboards.
                UpdatePeriodShootingDirections(new Period(periodInfo.Period.Number, periodInfo.Period.IsOvertime), _team1.Scoreboard.ShootingDirection, _team2.Scoreboard.ShootingDirection);
            }

            // The new period is stored before the clock is reset, so the reset applies to it.
            _gameTime.Period = period;
            ResetGameClock(actualTimeUtc);

            // Team foul counts reset only for regulation periods. An overtime keeps the counts it
            // inherits from the period before.
            if (!period.IsOvertime)
            {
                _team1.Scoreboard.TeamFoulsCountForBonus = 0;
                _team1.Scoreboard.TotalTeamFoulsCount = 0;

                _team2.Scoreboard.TeamFoulsCountForBonus = 0;
                _team2.Scoreboard.TotalTeamFoulsCount = 0;
            }

            // The condition is true for every period except the first regulation period, which
            // gets a container only when AddPeriodStartForFirstRegularPeriod is set. For example,
            // with the flag off, period 1 gets no container but period 2 and overtime 1 do.
            if (gameRuleset.Game.AddPeriodStartForFirstRegularPeriod && period.IsFirstRegulationPeriod ||
                !period.IsFirstRegulationPeriod)
            {
                // Despite its name, this variable holds a team id: Team1 when Team1's possession
                // arrow is set, otherwise Team2.
                var isTeam1AtShootingHalf = _team1.Scoreboard.IsPossessionArrowSet ? TeamIdDto.Team1 : TeamIdDto.Team2;
                AddContainer(new PeriodStartContainerViewModel(period, actualTimeUtc, isTeam1AtShootingHalf));
            }

            ResetShotMarkers();

            // The calculator is moved on first, because the scoreboards are refreshed from it
            // before the change is raised.
            _timeoutsCalculator.SetNextPeriod(periodInfo.Period);
            UpdateScoreboardsFromTimeoutsCalculator();
            RaiseScoreBoardsChanged();
        }

        /// <summary>
        /// Marks the current period InProgress and resets the clock. It then stamps the start time
        /// on the period-start container SetupPeriod logged.
        /// </summary>
        public void StartPeriod(DateTime actualTimeUtc)
        {
            _gameTime.Period.Status = PeriodStatus.InProgress;
            ResetGameClock(actualTimeUtc);

            var gameRuleset = _gameRulesetProvider.GetGameRuleset(FixtureId);

            // The same rule as SetupPeriod: when no container was logged for the first regulation
            // period, there is nothing to stamp. In that case the fast-break tracker is not told
            // the period started.
            if (!gameRuleset.Game.AddPeriodStartForFirstRegularPeriod &&
                _gameTime.Period.IsFirstRegulationPeriod)
            {
                return;
            }

            var periodStart = _actionsLog.GetContainer<PeriodStartContainerViewModel>(_gameTime.Period.Number, _gameTime.Period.IsOvertime);
            periodStart.StartTimeUtc = actualTimeUtc;
            RaiseContainerUpdated(periodStart);
            _fastBreakTracker.SetPeriodStart(_gameTime.Period);
        }

        /// <summary>
        /// Marks the period Finished and logs a period-end container. It carries the game time
        /// supplied, which may be null.
        /// </summary>
        public void FinishCurrentPeriod(DateTime actualTimeUtc, TimeSpan? gameTime)
        {
            _gameTime.Period.Status = PeriodStatus.Finished;
            ResetGameClock(actualTimeUtc);

            AddContainer(new PeriodEndContainerViewModel(_gameTime.Period, gameTime, actualTimeUtc));
        }

        /// <summary>
        /// Rewrites the game time on the current period's end container. A null gameTime clears it.
        /// The cast to int truncates, so 1500.7 ms becomes 1500.
        /// </summary>
        public void EditCurrentPeriod(TimeSpan? gameTime)
        {
            var periodEnd = _actionsLog.GetContainer<PeriodEndContainerViewModel>(_gameTime.Period.Number, _gameTime.Period.IsOvertime);
            periodEnd.GameTime.PeriodTimeInMilliseconds = (int?)gameTime?.TotalMilliseconds;
            Events?.RaiseActionUpdated(periodEnd);
        }

        /// <summary>
        /// Marks the period Confirmed and records the confirmation time on its end container.
        /// </summary>
        public void ConfirmCurrentPeriod(DateTime actualTimeUtc)
        {
            _gameTime.Period.Status = PeriodStatus.Confirmed;
            ResetGameClock(actualTimeUtc);

            var periodEnd = _actionsLog.GetContainer<PeriodEndContainerViewModel>(_gameTime.Period.Number, _gameTime.Period.IsOvertime);
            periodEnd.ConfirmTimeUtc = actualTimeUtc;
            Events?.RaiseActionUpdated(periodEnd);
        }

        /// <summary>
        /// Rolls back the setup of a period. The deleted period's start container is removed if it
        /// exists, and currentPeriodInfo becomes the current period again as Confirmed.
        /// </summary>
        public void DeleteCurrentPeriodSetup(PeriodInfoModel currentPeriodInfo, PeriodInfoModel deletedPeriodInfo, DateTime actualTimeUtc)
        {
            var deletedPeriod = _actionsLog.GetContainer<PeriodStartContainerViewModel>(deletedPeriodInfo.Period.Number, deletedPeriodInfo.Period.IsOvertime);
            if (deletedPeriod != null)
            {
                _actionsLog.RemoveContainer(deletedPeriod, true);
            }

            _gameTime.Period = new PeriodViewModel(currentPeriodInfo, PeriodStatus.Confirmed);
            // The restored period had already ended, so its clock is set to zero.
            ResetGameClock(actualTimeUtc, 0);

            // Shot markers are updated for the restored period. SetupPeriod reset them instead.
            UpdateShotMarkers();

            // ResetPeriod, not SetNextPeriod, puts the timeouts calculator back on the restored
            // period before the scoreboards are refreshed from it.
            _timeoutsCalculator.ResetPeriod(currentPeriodInfo.Period);
            UpdateScoreboardsFromTimeoutsCalculator();
            RaiseScoreBoardsChanged();
        }

        /// <summary>
        /// Returns a started period to Pending with a full clock of LengthInMilliseconds. The start
        /// container is kept but its start time is cleared, so a later StartPeriod can stamp it
        /// again.
        /// </summary>
        public void DeleteCurrentPeriodStart(PeriodInfoModel currentPeriodInfo, DateTime actualTimeUtc)
        {
            _gameTime.Period.Status = PeriodStatus.Pending;
            ResetGameClock(actualTimeUtc, _gameTime.Period.LengthInMilliseconds);

            var periodStart = _actionsLog.GetContainer<PeriodStartContainerViewModel>(currentPeriodInfo.Period.Number, currentPeriodInfo.Period.IsOvertime);
            if (periodStart != null)
            {
                periodStart.StartTimeUtc = null;
                RaiseContainerUpdated(periodStart);
            }
        }

        /// <summary>
        /// Returns a finished period to InProgress and removes its end container. The clock is set
        /// to zero, the value it had when the period ended.
        /// </summary>
        public void DeleteCurrentPeriodEnd(PeriodInfoModel currentPeriodInfo, DateTime actualTimeUtc)
        {
            _gameTime.Period.Status = PeriodStatus.InProgress;
            ResetGameClock(actualTimeUtc, 0);

            var periodEnd = _actionsLog.GetContainer<PeriodEndContainerViewModel>(currentPeriodInfo.Period.Number, currentPeriodInfo.Period.IsOvertime);
            if (periodEnd != null)
            {
                _actionsLog.RemoveContainer(periodEnd, true);
            }
        }

        public void UpdateClock(ClockStateDto clockState)
        {
            SetupClock(clockState);
            SetupMatchInProgressMessage();
        }

        private void SetupMatchInProgressMessage()
        {
            // The in-progress message is set only when the match is InGame and the new clock is
            // running.
            if (MatchState == MatchStateDto.InGame && _gameTime.GameClock.IsRunning)
            {
                _gameMessagesManager.SetMatchInProgress(Events);
            }
        }

        private void SetupClock(ClockStateDto clockState)
        {
            // Each update replaces the clock view model rather than changing it. The remaining
            // time is truncated to whole milliseconds, and the whole game-time object is then
            // raised.
            _gameTime.GameClock = new GameClockViewModel
            {
                IsRunning = clockState.IsRunning, RemainingTimeMilliseconds = (int)clockState.RemainingTime.TotalMilliseconds, TimeStampUtc = clockState.TimeStampUtc
            };

            Events?.RaiseClockChanged(_gameTime);
        }

        /// <summary>
        /// Stores the general game info and pushes its spectator count and scheduled date. It then
        /// refreshes the validation rules from the ruleset and recomputes each team's remaining
        /// head-coach challenges from the per-period counts.
        /// </summary>
        internal void SetGeneralGameInfo(GeneralGameInfoDtoV2 gameInfo)
        {
            GeneralGameInfo = gameInfo;
            SetSpectatorsCount(gameInfo.SpectatorsCount);
            // A missing scheduled date becomes DateTime's default value.
            SetMatchDate(gameInfo.ScheduledOn.GetValueOrDefault());

            var gameRuleset = _gameRulesetProvider.GetGameRuleset(FixtureId);
            SetContainerValidationRules(gameRuleset);

            var headCoachChallengePeriodInfos = _headCoachChallengeCountingService.GetChallengesPerPeriod(FixtureId).ToArray();
            _team1.SetHeadCoachChallengesLeft(headCoachChallengePeriodInfos.GetTeamRemainingChallenges(TeamIdDto.Team1));
            _team2.SetHeadCoachChallengesLeft(headCoachChallengePeriodInfos.GetTeamRemainingChallenges(TeamIdDto.Team2));
        }

        private void SetMatchDate(DateTime scheduledDate)
        {
            // An unchanged date is ignored. A changed date is always stored, but clients hear of
            // it only outside rebootstrapping and once the match has left PreGame.
            if (_matchScheduledDate == scheduledDate) return;
            _matchScheduledDate = scheduledDate;

            if (!IsRebootstrapping && MatchState != MatchStateDto.PreGame)
            {
                Events?.RaiseMatchScheduledDateChanged(_matchScheduledDate);
            }
        }

        private void SetSpectatorsCount(int spectatorsCount)
        {
            // Follows the same rule as SetMatchDate: skip when unchanged, store, and raise only
            // outside rebootstrapping and pre-game.
            if (SpectatorsCount == spectatorsCount) return;
            SpectatorsCount = spectatorsCount;

            if (!IsRebootstrapping && MatchState != MatchStateDto.PreGame)
            {
                Events?.RaiseMatchSpectatorsCountChanged(SpectatorsCount);
            }
        }

        public void SetBallPossession(TeamIdDto teamPossessingBall)
        {
            // Records which team held the ball before the overwrite below. If neither did, the
            // earlier value is kept. For example, if Team1 holds the ball and Team2 gets it,
            // _lastBallPossession becomes Team1.
            _lastBallPossession = _team1.Scoreboard.IsPossessingBall
                ? TeamIdDto.Team1
                : _team2.Scoreboard.IsPossessingBall ? TeamIdDto.Team2 : _lastBallPossession;

            // Any value other than Team1 or Team2, such as Unspecified, clears possession for both
            // teams.
            _team1.Scoreboard.IsPossessingBall = teamPossessingBall == TeamIdDto.Team1;
            _team2.Scoreboard.IsPossessingBall = teamPossessingBall == TeamIdDto.Team2;

            _fastBreakTracker.TrackBallPossession(teamPossessingBall, _actionsLog);

            RaiseScoreBoardsChanged();
        }

        public void SetPossessionArrow(TeamIdDto teamPossessionArrow)
        {
            // As with possession, a value other than Team1 or Team2 clears the arrow on both
            // scoreboards.
            _team1.Scoreboard.IsPossessionArrowSet = teamPossessionArrow == TeamIdDto.Team1;
            _team2.Scoreboard.IsPossessionArrowSet = teamPossessionArrow == TeamIdDto.Team2;

            RaiseScoreBoardsChanged();
        }

        public void UpdatePlayersSelectedForJumpBall(long team1PlayerId, long team2PlayerId)
        {
            var team1Player = GetPlayer(TeamIdDto.Team1, team1PlayerId);
            var team2Player = GetPlayer(TeamIdDto.Team2, team2PlayerId);

            // At most one jump-ball container is kept per period. It is matched by period number
            // and overtime flag, and it is updated in place when found or added when not.
            var jumpBallAction =
                _actionsLog.FindContainer<JumpBallContainerViewModel>(c => c.GameTime?.Period?.Number == _gameTime?.Period?.Number
                                                                           && c.GameTime?.Period?.IsOvertime == _gameTime?.Period?.IsOvertime);

            if (jumpBallAction != null)
            {
                jumpBallAction.Team1Player = team1Player;
                jumpBallAction.Team2Player = team2Player;
                RaiseContainerUpdated(jumpBallAction);
            }
            else
            {
                AddContainer(new JumpBallContainerViewModel(team1Player, team2Player, _gameTime));
            }
        }

        /// <summary>
        /// Marks the listed players as starters and on court, and every other team player as
        /// neither. The list is then reflected in the team's starting-five container.
        /// </summary>
        public void UpdateStartingFive(TeamIdDto teamId, IEnumerable<long> startersIds)
        {
            var players = GetTeamPlayers(teamId).ToArray();

            players.ForEach(
                p =>
                {
                    var isStarter = startersIds.Contains(p.Id);

                    p.IsOnCourt = isStarter;
                    p.IsStarter = isStarter;
                });
            Events?.RaisePlayersUpdated(teamId, players);

            // Built from the flags just set, so the container holds exactly those team players
            // whose ids were listed. Ids that belong to no team player are dropped.
            var startingFive = players.Where(p => p.IsOnCourt).ToArray();
            var startingFiveContainer = _actionsLog.FindContainer<StartingFiveContainerViewModel>(let => let.Team == teamId);
            if (startingFiveContainer == null)
            {
                AddContainer(new StartingFiveContainerViewModel(teamId, startingFive));
            }
            else
            {
                startingFiveContainer.Starters = startingFive;
                RaiseContainerUpdated(startingFiveContainer);
            }
        }
    }
}
