/*
 * Records turnover, steal and jump-ball actions in the match log. Add and Insert methods build a
 * view model from the incoming DTOs, converting the time and the optional court location, register
 * it with AddGameAction or InsertGameAction, and raise a container update. Edit methods fetch the
 * existing action by id from _actions and change it in place. A steal lives inside its turnover's
 * container and takes the opposite team and the turnover's time. Edits read the container's period
 * time before changing anything, so the container can be moved when the time changes.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Steal;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public sealed partial class MatchValue
    {
        // Turnover action

        public void AddTurnover(int turnoverId,
            GameActionTimeInfoDto actionTime,
            CourtLocationInfoDto location,
            TeamIdDto teamId)
        {
            // A null location leaves the turnover without a field position instead of failing on
            // conversion.
            ActionPositionViewModel fieldLocation = location != null ? location.ToHubActionPosition() : null;

            var turnover = new TurnoverViewModel(turnoverId, actionTime.ToHubInGameTime(), fieldLocation, teamId);
            AddGameAction(turnover);
            _gameMessagesManager.SetMatchInProgress(Events);
        }

        public void AllocateTurnover(int turnoverId, long? playerId)
        {
            var turnover = _actions.GetAction<TurnoverViewModel>(turnoverId);
            // The turnover's stored TeamId decides which team the player is resolved against, and
            // a null playerId is passed straight to GetPlayer.
            turnover.Player = GetPlayer(turnover.TeamId, playerId);
            RaiseContainerUpdated(turnover.Container);
        }

        public void AssignTurnoverType(int turnoverId, ActionSubtypeDto turnoverType)
        {
            var turnover = _actions.GetAction<TurnoverViewModel>(turnoverId);
            turnover.Subtype = turnoverType.ToHubTurnoverSubtype();
            RaiseContainerUpdated(turnover.Container);
            // This runs after Subtype is assigned, so the check sees the turnover with its new
            // type.
            AllowNoReboundOnShotClockViolation(turnover);
        }

        public void InsertTurnover(GameActionRelativePositionDto position,
            int turnoverId,
            GameActionTimeInfoDto actionTime,
            CourtLocationInfoDto location,
            TeamIdDto teamId,
            long? playerId,
            ActionSubtypeDto turnoverType)
        {
            ActionPositionViewModel fieldLocation = location != null ? location.ToHubActionPosition() : null;
            // Subtype and player are set when the turnover is built here, whereas AddTurnover
            // leaves them to AllocateTurnover and AssignTurnoverType.
            var turnover = new TurnoverViewModel(turnoverId, actionTime.ToHubInGameTime(), fieldLocation, teamId)
                          {
                              Subtype = turnoverType.ToHubTurnoverSubtype(),
                              Player = GetPlayer(teamId, playerId)
                          };
            InsertGameAction(turnover, position);
            AllowNoReboundOnShotClockViolation(turnover);
        }

        public void EditTurnover(int turnoverId,
            GameActionTimeInfoDto actionTime,
            CourtLocationInfoDto location,
            TeamIdDto teamId,
            long? playerId,
            ActionSubtypeDto turnoverType)
        {
            var turnover = _actions.GetAction<TurnoverViewModel>(turnoverId);
            // The period time is captured before InGameTime is overwritten, so
            // RaiseContainerMoveIfNeeded can compare the old time with the edited one. A null
            // value skips the move.
            var periodTime = turnover.Container.GameTime.PeriodTimeInMilliseconds;

            turnover.InGameTime = actionTime.ToHubInGameTime();
            turnover.TeamId = teamId;
            turnover.Player = GetPlayer(teamId, playerId);
            turnover.Subtype = turnoverType.ToHubTurnoverSubtype();
            turnover.FieldLocation = location != null ? location.ToHubActionPosition() : null;

            // The as-cast yields null for any other container type, and then the steal sync is
            // skipped.
            var container = turnover.Container as TurnoverContainerViewModel;

            if (container?.Steal != null)
            {
                // This keeps steal in sync with its turnover
                container.Steal.TeamId = turnover.TeamId.Opponent();
                container.Steal.InGameTime = turnover.InGameTime;
            }

            // The update is raised before any move, so listeners see the edited contents first.
            RaiseContainerUpdated(turnover.Container);

            if (periodTime != null)
            {
                RaiseContainerMoveIfNeeded(periodTime.Value, turnover.Container);
            }

            AllowNoReboundOnShotClockViolation(turnover);
        }

        // Steal action

        public void AddSteal(int gameActionId, int turnoverId, long? playerId)
        {
            var container = GetGameActionContainer<TurnoverContainerViewModel>(turnoverId);
            // The steal belongs to the other side. For example, a Team1 turnover resolves the
            // stealing player against Opponent() of Team1.
            var player = GetPlayer(container.Turnover.TeamId.Opponent(), playerId);
            // This replaces any steal already held by the container, and the new steal is built
            // from the container's turnover.
            container.Steal = new StealViewModel(gameActionId, container.Turnover, player);
            AddGameAction(container.Steal);
            RaiseContainerUpdated(container);
        }

        public void EditSteal(int stealId, long playerId)
        {
            var steal = _actions.GetAction<StealViewModel>(stealId);
            // Team and common attributes are recopied from the turnover with the team flipped, so
            // later turnover edits are reflected before steal.TeamId is used for the player
            // lookup. The cast throws if the container is not a turnover container.
            steal.CopyCommonAttributes(((TurnoverContainerViewModel)steal.Container).Turnover, isTeamOpposite: true);
            steal.Player = GetPlayer(steal.TeamId, playerId);
            RaiseContainerUpdated(steal.Container);
        }

        // Jump Ball action

        public void AddJumpBall(int jumpBallId, GameActionTimeInfoDto actionTime)
        {
            if (actionTime == null) throw new ArgumentNullException(nameof(actionTime));

            // If the places have changed from game starting to second game starting, the new container
            // won't exist yet.
            var container = _actionsLog.GetContainer<JumpBallContainerViewModel>(c => c.GameTime?.Period?.Number == _gameTime?.Period?.Number
                                                                                    && c.GameTime?.Period?.IsOvertime == _gameTime?.Period?.IsOvertime
                                                                              ) ?? _actionsLog.GetContainer<JumpBallContainerViewModel>();

            // The container whose period number and overtime flag match _gameTime is preferred,
            // and any JumpBallContainerViewModel is the fallback. Any earlier StartingJumpBall in
            // that container is replaced.
            container.StartingJumpBall =
                new JumpBallViewModel(jumpBallId,
                                      actionTime.ToHubInGameTime(),
                                      JumpBallSubtype.StartPeriod);
            AddGameAction(container.StartingJumpBall);
            RaiseContainerUpdated(container);
            _gameMessagesManager.SetMatchInProgress(Events);
        }

        public void RecoverJumpBall(int jumpBallId,
            GameActionTimeInfoDto gameActionTime,
            int jumpBallWonId,
            int jumpBallLostId,
            TeamIdDto winnerTeamId)
        {
            if (gameActionTime == null) throw new ArgumentNullException(nameof(gameActionTime));

            // The time DTO was checked for null above because it is converted here without a null
            // check.
            InGameTimeViewModel inGameTime = gameActionTime.ToHubInGameTime();

            var container = GetGameActionContainer<JumpBallContainerViewModel>(jumpBallId);
            // ResolveJumpball must run first, because the Won and Lost actions registered below
            // are read from the container afterwards.
            container.ResolveJumpball(inGameTime, jumpBallWonId, jumpBallLostId, winnerTeamId);
            AddGameAction(container.Won);
            AddGameAction(container.Lost);
            RaiseContainerUpdated(container);
        }
    }
}
