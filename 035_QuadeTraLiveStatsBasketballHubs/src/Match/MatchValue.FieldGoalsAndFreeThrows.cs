/*
 * Records match actions (starting fives, shooting directions, field goals, assists, blocks,
 * rebounds and free throws) and keeps the live views in step with them. Each action is built as a
 * view model, added to or inserted into `_actionsLog`, and looked up again by id through
 * `_actions` when it is edited. Edits that can move points go through `_actionsLog.TrackScores`;
 * when that call returns false, the method raises the container update itself. After a change, the
 * scoreboard, the shot markers of the current period and the rebound allowances are refreshed as
 * needed. The `Events` calls are skipped while `Events` is null.
 */
#nullable enable

using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Assist;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Block;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Rebound;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.FastBreak;
using QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Utils;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public sealed partial class MatchValue : AggregatedValueBase, IDisposable
    {
        /// <summary>
        /// When the team has no starting-five container yet, `UpdateStartingFive` handles the whole
        /// request. Otherwise the flags, container, court and substitution state are rewritten in
        /// that order, because the last two are derived from the new flags.
        /// </summary>
        public void EditStartingFive(TeamIdDto teamId, long[] startersIds)
        {
            var startingFiveContainer = _actionsLog.FindContainer<StartingFiveContainerViewModel>(c => c.Team == teamId);

            if (startingFiveContainer == null)
            {
                UpdateStartingFive(teamId, startersIds);
                return;
            }

            foreach (var player in GetTeamPlayers(teamId))
            {
                // Every player of the team is overwritten. With startersIds {4, 7}, players 4 and
                // 7 become starters and every other player loses the flag, including earlier
                // starters.
                player.IsStarter = startersIds.Contains(player.Id);
            }

            // The array follows the order of `GetTeamPlayers`, not of startersIds, and ids that
            // are not on the team are dropped without notice.
            var starters = GetTeamPlayers(teamId).Where(p => startersIds.Contains(p.Id)).ToArray();
            startingFiveContainer.Starters = starters;

            RaiseContainerUpdated(startingFiveContainer);
            UpdatePlayersOnCourt();
            RecalculateSubstitutionFlags();
        }

        /// <summary>
        /// The scoreboards always get the new directions. The period under which they are stored
        /// depends on where the game is, as worked out below.
        /// </summary>
        public void SetShootingDirection(Period currentPeriod, PeriodStatus currentPeriodStatus, LocationDto team1ShootingDirection, LocationDto team2ShootingDirection)
        {
            _team1.Scoreboard.ShootingDirection = team1ShootingDirection;
            _team2.Scoreboard.ShootingDirection = team2ShootingDirection;

            RaiseScoreBoardsChanged();

            Period period;
            // This is the break after the first half of regulation. With NumberOfPeriods = 4 and
            // period 2 finished, the directions are stored for period 3. Integer division makes 5
            // periods give 2. Overtime and every other state keep the current period.
            if (!currentPeriod.IsOvertime && currentPeriod.Number == _gameRules.NumberOfPeriods / 2 && currentPeriodStatus == PeriodStatus.Finished)
            {
                //next period
                period = new Period(currentPeriod.Number + 1, false);
            }
            else
            {
                period = new Period(currentPeriod.Number, currentPeriod.IsOvertime);
            }

            UpdatePeriodShootingDirections(period, team1ShootingDirection, team2ShootingDirection);
        }

        /// <summary>
        /// `_shootingDirectionsMap` must already be set because of the null-forgiving operator.
        /// Subscribers get the whole period map, not only the changed period.
        /// </summary>
        private void UpdatePeriodShootingDirections(Period period, LocationDto team1ShootingDirection, LocationDto team2ShootingDirection)
        {
            _shootingDirectionsMap!.AddOrUpdatePeriodValues(period, team1ShootingDirection, team2ShootingDirection);
            Events?.RaisePeriodShootingDirectionsUpdated(_shootingDirectionsMap.GetPeriodShootingDirections());
        }

        /// <summary>
        /// Only stores the options. No event is raised, unlike the score status and comment setters
        /// below.
        /// </summary>
        public void SetLicenseOptions(LicenseOptionsDto options)
        {
            _licenseOptions = options;
        }

        public void SetScoreStatus(ScoreStatusDto status)
        {
            _scoreStatus = status;
            RaiseScoreStatusChanged();
        }

        public void SetComments(string[]? updatedComments)
        {
            _comments = updatedComments;
            RaiseCommentsUpdated();
        }


        #region goals

        /// <summary>
        /// The fast-break check runs before `AddGameAction`, so the tracker sees the log without
        /// the new shot. The score is refreshed only for a made shot, but the shot markers are
        /// refreshed for every shot.
        /// </summary>
        public void AddFieldGoal(int shotId, GameActionTimeInfoDto actionTime, CourtLocationInfoDto location, TeamIdDto teamId, bool succeeded)
        {
            var newFieldGoal = new FieldGoalViewModel(shotId, actionTime.ToHubInGameTime(), location.ToHubActionPosition(), teamId, succeeded);
            newFieldGoal.IsFastBreak = _fastBreakTracker.IsFastBreak(newFieldGoal, _actionsLog);

            AddGameAction(newFieldGoal);

            if (succeeded)
            {
                UpdateScoresOnScoreboard();
            }

            UpdateShotMarkers();
            _gameMessagesManager.SetMatchInProgress(Events);

            // The rebound allowances are recomputed for the shot's own period. The
            // null-conditional chain passes nulls when the shot has no time or period.
            AllowNoReboundForLastShot(newFieldGoal.InGameTime?.Period?.Number, newFieldGoal.InGameTime?.Period?.IsOvertime);
            AllowReboundByNextAction(newFieldGoal.InGameTime?.Period?.Number, newFieldGoal.InGameTime?.Period?.IsOvertime);
        }

        private void ResetShotMarkers()
        {
            RaiseShotMarkersUpdated(Array.Empty<ShotMarkerViewModel>());
        }

        /// <summary>
        /// The markers always come from the period the game clock is in (`_gameTime.Period`),
        /// whatever the period of the action that triggered the refresh.
        /// </summary>
        private void UpdateShotMarkers()
        {
            RaiseShotMarkersUpdated(_actionsLog.GetFieldGoalShotMarkers(_gameTime.Period));
        }

        private void RaiseShotMarkersUpdated(ShotMarkerViewModel[] markers)
        {
            Events?.RaiseShotMarkersForCurrentPeriodUpdated(markers);
        }

        #region AndOne

        private void RaiseAndOneSituationUpdatedModel()
        {
            Events?.RaiseAndOneModelUpdated(_andOneSituationModel);
        }

        #endregion

        private void RaiseScoreStatusChanged()
        {
            Events?.RaiseScoreStatusChanged(_scoreStatus);
        }

        private void RaiseCommentsUpdated()
        {
            Events?.RaiseCommentsUpdated(_comments);
        }


        /// <summary>
        /// The player is resolved on the shot's own team. Only a made shot replaces the and-one
        /// model. A miss leaves any existing model as it was.
        /// </summary>
        public void AllocateFieldGoalToPlayer(int fieldGoalId, long playerId)
        {
            var fieldGoalViewModel = _actions.GetAction<FieldGoalViewModel>(fieldGoalId);
            fieldGoalViewModel.Player = GetPlayer(fieldGoalViewModel.TeamId, playerId);

            RaiseContainerUpdated(fieldGoalViewModel.Container);

            if (fieldGoalViewModel.Succeeded)
            {
                SetAndOneSituationDetails(fieldGoalViewModel.TeamId, fieldGoalViewModel.FieldLocation, playerId, fieldGoalViewModel.Id);

            }
        }

        /// <summary>
        /// `teamChanged` is taken before the lambda changes the team. The scoreboard and markers
        /// are refreshed only for a real change, and the markers only when the shot is in the
        /// current clock period.
        /// </summary>
        public void UpdateFieldGoalTeam(int shotId, TeamIdDto teamId)
        {
            var shot = _actions.GetAction<FieldGoalViewModel>(shotId);

            var teamChanged = shot.TeamId != teamId;

            if (!_actionsLog.TrackScores((ShotContainerViewModel)shot.Container, _ =>
                {
                    shot.TeamId = teamId;
                }))
                RaiseContainerUpdated(shot.Container);

            if (teamChanged)
            {
                UpdateScoresOnScoreboard();
                if (_gameTime.Period.IsPeriodNumber(shot.InGameTime.Period))
                    UpdateShotMarkers();
            }

            AllowNoReboundForLastShot(shot.InGameTime?.Period?.Number, shot.InGameTime?.Period?.IsOvertime);
        }

        #region AndOne

        /// <summary>
        /// Each call builds a fresh model that replaces the previous one, then broadcasts it.
        /// </summary>
        private void SetAndOneSituationDetails(TeamIdDto fieldGoalTeamId, ActionPositionViewModel fieldGoalFieldLocation, long? playerId, int fieldGoalId)
        {
            var updatedModel = new AndOneSituationModel(fieldGoalTeamId, fieldGoalFieldLocation, playerId, fieldGoalId);

            _andOneSituationModel = updatedModel;
            RaiseAndOneSituationUpdatedModel();
        }

        /// <summary>
        /// Subscribers receive a null model, which marks the and-one as cleared.
        /// </summary>
        public void CleanAndOneSituation()
        {
            _andOneSituationModel = null;
            RaiseAndOneSituationUpdatedModel();
        }

        /// <summary>
        /// This is true only when a model exists and the latest log container's master action is
        /// some other action than the and-one's field goal. That means something has been logged
        /// after the shot.
        /// </summary>
        public bool ShouldCleanAndOneSituation()
        {
            return _andOneSituationModel != null && _actionsLog.FindLastContainer().MasterActionId != _andOneSituationModel.FieldGoalId;
        }

        #endregion

        /// <summary>
        /// Only the container update is raised. The scoreboard and shot markers are not refreshed
        /// here.
        /// </summary>
        public void AssignFieldGoalShotType(int fieldGoalId, ShotTypeDto shotType, bool isFastBreak)
        {
            var fieldGoal = _actions.GetAction<FieldGoalViewModel>(fieldGoalId);
            fieldGoal.IsFastBreak = isFastBreak;
            fieldGoal.Subtype = shotType.ToHubFieldGoalSubtype();
            RaiseContainerUpdated(fieldGoal.Container);
        }

        /// <summary>
        /// Unlike `AddFieldGoal`, the fast-break flag comes from the caller, the player and subtype
        /// are set at construction, and the shot is placed relative to position. No rebound
        /// allowance or match-in-progress message is sent.
        /// </summary>
        public void InsertFieldGoal(GameActionRelativePositionDto position, int shotId, GameActionTimeInfoDto gameActionTime, CourtLocationInfoDto location, TeamIdDto teamId, long? playerId, bool succeeded, ShotTypeDto shotType, bool isFastBreak)
        {
            var actionTime = gameActionTime.ToHubInGameTime();
            var newFieldGoal = new FieldGoalViewModel(shotId, actionTime, location.ToHubActionPosition(), teamId, succeeded)
            {
                Player = GetPlayer(teamId, playerId),
                IsFastBreak = isFastBreak,
                Subtype = shotType.ToHubFieldGoalSubtype()
            };

            InsertGameAction(newFieldGoal, position);

            if (succeeded)
            {
                UpdateScoresOnScoreboard();
            }

            // The markers are refreshed only when the inserted shot falls in the current clock
            // period.
            if (_gameTime.Period.IsPeriodNumber(actionTime.Period))
                UpdateShotMarkers();
        }

        /// <summary>
        /// The old period time, score change, team change and position change are all captured
        /// before the lambda mutates the shot. For example, a made shot edited from 2 to 3 points
        /// gives scoreChanged = true.
        /// </summary>
        public void EditFieldGoal(int shotId, GameActionTimeInfoDto actionTime, CourtLocationInfoDto location, TeamIdDto teamId, long? playerId, bool succeeded, ShotTypeDto shotType, bool isFastBreak)
        {
            FieldGoalViewModel shot = _actions.GetAction<FieldGoalViewModel>(shotId);

            // The old time lets `RaiseContainerMoveIfNeeded` compare it with the edited time once
            // the shot is updated.
            int? actionOldPeriodTimeMillis = shot.Container?.GameTime.PeriodTimeInMilliseconds;

            var shotNewLocation = location.ToHubActionPosition();
            var scoreChanged = shot.Succeeded != succeeded || shot.FieldLocation.ScoringPoints != location.Points;

            var teamChanged = shot.TeamId != teamId;

            var positionChanged = shot.FieldLocation.IsDifferentFrom(shotNewLocation)
                                  ;

            if (!_actionsLog.TrackScores((ShotContainerViewModel)shot.Container,
                shotContainer =>
                {

                    shot.FieldLocation = shotNewLocation;
                    shot.Subtype = shotType.ToHubFieldGoalSubtype();
                    shot.InGameTime = actionTime.ToHubInGameTime();
                    shot.TeamId = teamId;
                    shot.Player = GetPlayer(teamId, playerId);
                    shot.Succeeded = succeeded;
                    shot.IsFastBreak = isFastBreak;

                    // An attached assist follows the shot's time and team. A block follows the
                    // time but takes the opposing team.
                    if (shotContainer.Assist != null)
                    {
                        shotContainer.Assist.InGameTime = shot.InGameTime;
                        shotContainer.Assist.TeamId = shot.TeamId;
                    }

                    if (shotContainer.Block != null)
                    {
                        shotContainer.Block.InGameTime = shot.InGameTime;
                        shotContainer.Block.TeamId = shot.TeamId.Opponent();
                    }
                }))
            {
                RaiseContainerUpdated(shot.Container);
            }

            if (teamChanged || scoreChanged)
            {
                UpdateScoresOnScoreboard();
            }

            if (positionChanged || teamChanged)
            {
                // This uses the edited `InGameTime`, so a shot moved out of the current period
                // does not refresh the markers.
                if (_gameTime.Period.IsPeriodNumber(shot.InGameTime.Period))
                    UpdateShotMarkers();
            }

            if (actionOldPeriodTimeMillis != null)
            {
                RaiseContainerMoveIfNeeded(actionOldPeriodTimeMillis.Value, shot.Container);
            }

            AllowNoReboundForLastShot(shot.InGameTime?.Period?.Number, shot.InGameTime?.Period?.IsOvertime);
            AllowReboundByNextAction(shot.InGameTime?.Period?.Number, shot.InGameTime?.Period?.IsOvertime);
        }

        #endregion

        #region assist

        /// <summary>
        /// The assist is stored on the scoring container and registered as its own action. Its
        /// player is looked up on the scoring team.
        /// </summary>
        public void AddAssist(int assistId, int shotId, long playerId)
        {
            var scoringAction = _actions.GetAction<ScoringActionViewModel>(shotId);
            var scoringActionContainer = (ScoringActionContainerViewModel)scoringAction.Container;
            var player = GetPlayer(scoringAction.TeamId, playerId);
            scoringActionContainer.Assist = new AssistViewModel(assistId, scoringAction, player);
            AddGameAction(scoringActionContainer.Assist);
            RaiseContainerUpdated(scoringActionContainer);
        }

        /// <summary>
        /// The team is read again from the shot, so an assist whose shot changed team moves with it
        /// before the player is resolved.
        /// </summary>
        public void EditAssist(int assistId, long playerId)
        {
            var assist = _actions.GetAction<AssistViewModel>(assistId);
            var shot = _actions.GetAction(assist.ShotId);
            assist.TeamId = shot.TeamId;
            assist.Player = GetPlayer(assist.TeamId, playerId);
            RaiseContainerUpdated(assist.Container);
        }

        #endregion

        /// <summary>
        /// The blocker is looked up on the team opposing the shooter.
        /// </summary>
        public void AddBlock(int blockId, int fieldGoalId, long playerId)
        {
            var container = GetGameActionContainer<ShotContainerViewModel>(fieldGoalId);

            var player = GetPlayer(container.Shot.TeamId.Opponent(), playerId);
            container.Block = new BlockViewModel(blockId, container.Shot, player);
            AddGameAction(container.Block);

            RaiseContainerUpdated(container);
        }

        public void EditBlock(int blockId, long playerId)
        {
            var block = _actions.GetAction<BlockViewModel>(blockId);
            // The block's shared attributes are copied from the shot with the team flipped before
            // the player lookup, so the player is resolved on the corrected team.
            block.CopyCommonAttributes(((ShotContainerViewModel)block.Container).Shot, isTeamOpposite: true);
            block.Player = GetPlayer(block.TeamId, playerId);

            RaiseContainerUpdated(block.Container);
        }

        #region rebound

        /// <summary>
        /// The team comes from the caller rather than from the shot. The rebound is attached to the
        /// scoring action's container and registered as an action.
        /// </summary>
        public void AddRebound(int reboundId, GameActionTimeInfoDto actionTime, int shotId, TeamIdDto teamId, long? playerId, bool isDeadBall)
        {
            var scoringAction = _actions.GetAction<ScoringActionViewModel>(shotId);
            var scoringActionContainer = (ScoringActionContainerViewModel)scoringAction.Container;
            var player = GetPlayer(teamId, playerId);
            scoringActionContainer.Rebound = new ReboundViewModel(reboundId, scoringAction, actionTime.ToHubInGameTime(), teamId, player, isDeadBall);
            AddGameAction(scoringActionContainer.Rebound);
            RaiseContainerUpdated(scoringActionContainer);
        }

        public void EditRebound(int reboundId, GameActionTimeInfoDto actionTime, TeamIdDto teamId, long? playerId, bool isDeadBall)
        {
            var rebound = _actions.GetAction<ReboundViewModel>(reboundId);
            rebound.InGameTime = actionTime.ToHubInGameTime();
            rebound.TeamId = teamId;
            rebound.Player = GetPlayer(teamId, playerId);
            rebound.IsDeadBall = isDeadBall;
            RaiseContainerUpdated(rebound.Container);
        }

        #endregion

        #region free throws

        #region AddFreeThrow

        /// <summary>
        /// Returns null when the log holds no free-throw container.
        /// </summary>
        public Guid? GetLastFreeThrowContainerSetId()
        {
            return _actionsLog.FindLastContainer<FreeThrowContainerViewModel>()?.SetId;
        }

        /// <summary>
        /// The free-throw action is created first. It then either starts a new container built with
        /// the current ruleset's rebound options or joins an existing one through `TrackScores`.
        /// </summary>
        public void AddFreeThrow(
            int freeThrowId, int? foulId, GameActionTimeInfoDto actionTime, int sequenceNumber, int sequenceLength,
            TeamIdDto teamId, long playerId, bool succeeded, bool fastBreak, Guid setId
            )
        {
            ArgumentNullException.ThrowIfNull(actionTime);

            var freeThrow = AddFreeThrowAction(
                freeThrowId, actionTime, foulId, sequenceNumber, sequenceLength, teamId, playerId, succeeded, fastBreak, setId);

            var hasSetId = setId != Guid.Empty;

            // `&&` binds tighter than `||`, so the test reads as (set id given and equal) OR (foul
            // ids equal). An empty setId therefore matches on the foul only.
            var freeThrowContainer = _actionsLog.FindContainer<FreeThrowContainerViewModel>(c => hasSetId && c.SetId == setId || c.FoulId == foulId);

            FoulViewModel? foul = null;
            if (foulId.HasValue)
            {
                foul = _actions.GetAction<FoulViewModel>(foulId.Value);
            }

            if (freeThrowContainer == null)
            {
                GameRules gameRules = _gameRulesetProvider.GetGameRuleset(FixtureId).Game;
                freeThrowContainer = new(
                    freeThrow,
                    foul,
                    gameRules.IsNoReboundEnabled,
                    gameRules.AreReboundsEnabled
                    );
                AddFreeThrowContainer(freeThrowContainer);
            }
            else if (!_actionsLog.TrackScores(freeThrowContainer, c => c.SetShot(freeThrow)))
            {
                RaiseContainerUpdated(freeThrowContainer);
            }

            var nextContainer = _actionsLog.FindNextContainer<ActionContainerViewModel>(freeThrowContainer.Id);

            // The container is moved only when the foul is not a fighting foul and the next
            // container shares the foul's period and period time. For example, with a foul at
            // 05:12 in period 2 and the next action also at 05:12, the free throws go after the
            // last container.
            if (foul != null && !IsFightingFreeThrow(foul) && nextContainer is not null
                && nextContainer.GameTime.Period.Number == foul.InGameTime.Period.Number
                && nextContainer.GameTime.PeriodTime.Time == foul.InGameTime.PeriodTime.Time)
            {
                // free throw shouldn't be placed before next actions in the log, only after last
                _actionsLog.MoveContainer(freeThrowContainer, new(_actionsLog.FindLastContainer().Id, RelativeOrder.After));
                RaiseContainerUpdated(freeThrowContainer);
            }

            if (succeeded)
            {
                UpdateScoresOnScoreboard();
            }

            // Every added free throw marks the match as in progress, made or missed.
            _gameMessagesManager.SetMatchInProgress(Events);

            AllowNoReboundForLastShot(freeThrow.InGameTime?.Period?.Number, freeThrow.InGameTime?.Period?.IsOvertime);
            AllowReboundByNextAction(freeThrow.InGameTime?.Period?.Number, freeThrow.InGameTime?.Period?.IsOvertime);
        }

        #endregion

        #region insert

        /// <summary>
        /// Uses the same container lookup as `AddFreeThrow`. A missing container is created at
        /// position. An existing container with no actions is removed and rebuilt at position, then
        /// found again so that `TrackScores` works on the new instance.
        /// </summary>
        public void InsertFreeThrow(GameActionRelativePositionDto position, int freeThrowId, GameActionTimeInfoDto actionTime, int? foulId, int sequenceNumber, int sequenceLength, TeamIdDto teamId, long playerId, bool succeeded, bool fastBreak, Guid setId)
        {
            var freeThrow = AddFreeThrowAction(freeThrowId, actionTime, foulId, sequenceNumber, sequenceLength, teamId, playerId, succeeded, fastBreak, setId);

            var hasSetId = setId != Guid.Empty;

            var freeThrowContainer = _actionsLog.FindContainer<FreeThrowContainerViewModel>(c => hasSetId && c.SetId == setId || c.FoulId == foulId);

            if (freeThrowContainer == null)
            {
                InsertFreeThrow(position, foulId, freeThrow);
            }
            else
            {
                if (!freeThrowContainer.GetActions().Any())
                {
                    _actionsLog.RemoveContainer(freeThrowContainer, true);
                    InsertFreeThrow(position, foulId, freeThrow);

                    freeThrowContainer = _actionsLog.FindContainer<FreeThrowContainerViewModel>(c => hasSetId && c.SetId == setId || c.FoulId == foulId);
                }

                if (!_actionsLog.TrackScores(freeThrowContainer, c => c.SetShot(freeThrow)))
                {
                    RaiseContainerUpdated(freeThrowContainer);
                }
            }

            // Only a made free throw refreshes the score. No markers, rebound allowances or match
            // messages are updated on insert.
            if (succeeded)
            {
                UpdateScoresOnScoreboard();
            }
        }

        /// <summary>
        /// When a foul id is given, the foul and its container are resolved. `FoulOnPlayerId` comes
        /// from the foul container's fouled player and stays null when any link is missing.
        /// </summary>
        private void InsertFreeThrow(GameActionRelativePositionDto position, int? foulId, FreeThrowViewModel freeThrow)
        {
            FoulViewModel? foul = null;
            FoulContainerViewModel? foulContainer = null;
            if (foulId.HasValue)
            {
                foul = _actions.GetAction<FoulViewModel>(foulId.Value);
                foulContainer = foul.Container as FoulContainerViewModel;
            }

            GameRules gameRules = _gameRulesetProvider.GetGameRuleset(FixtureId).Game;
            FreeThrowContainerViewModel freeThrowContainerViewModel =
                new(freeThrow, foul, gameRules.IsNoReboundEnabled, gameRules.AreReboundsEnabled)
                {
                    FoulOnPlayerId = foulContainer?.FoulOn?.Player?.Id
                };


            // Free throws for a fighting foul are appended with `AddFreeThrowContainer`, and
            // position is ignored. All others are inserted at the requested position.
            if (foul != null && IsFightingFreeThrow(foul))
            {
                AddFreeThrowContainer(freeThrowContainerViewModel);
            }
            else
            {
                InsertContainer(position, freeThrowContainerViewModel);
            }

        }

        #endregion

        #endregion
    }
}
