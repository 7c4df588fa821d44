/*
 * Validation helpers and time calculations for inserting or editing actions in the action log,
 * plus the on-hold flag for holdable actions. GetInsertedActionGameTime looks up the actions
 * either side of the insert position and gets a wall-clock time for the new action from
 * CalculateInsertedActionActualTime. It then uses the nearest phase action to decide which
 * period's clock should stamp the new action. The validators throw error-code exceptions when a
 * rule is broken. PutActionOnHold and ResumeActionOnHold only publish an ActionOnHoldChangedEvent,
 * and the flag itself is written by HandleEvent for that event.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Actions.Cards;
using QuadeTra.LiveStats.Football.Domain.Actions.Corners;
using QuadeTra.LiveStats.Football.Domain.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Actions.GoalKicks;
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Actions.ThrowIns;
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    internal partial class ActionLogAggregate : AggregateBase
    {

        private static void ValidateActionTimeConsistency(TimeSpan startTime, TimeSpan endTime)
        {
            // Equal start and end times pass, so a zero-length action is accepted. Only a start
            // strictly after the end throws.
            if (startTime > endTime)
                throw ErrorCodes.Time.ActionCannotEndBeforeItStarted.Exception(Resources.Fixture_EditCorner_Taken_game_time_cannot_be_before_conceded_game_time_);
        }
        
        public GameTime GetInsertedActionGameTime(GameActionRelativePosition position, TimeSpan phaseTime)
        {
            var target = this.ActionLog.GetTarget(position);

            // This is the new action's wall-clock time, interpolated from its neighbours.
            // phaseTime only affects it when one neighbour is missing.
            var actionAsOfTime = CalculateInsertedActionActualTime(target.Previous, target.Next, phaseTime);

            // The phase action tied to the previous neighbour decides the clock. An end or confirm
            // action stamps the new action at that period's end. A setup action stamps it at the
            // previous period's end, or at the set-up period's start when there is no earlier
            // period. Any other case uses the previous action's period with phaseTime.
            switch (this.ActionLog.GetFirstPhaseActionFromGameAction(target.Previous))
            {
                case PhaseEndAction endAction:
                    return endAction.GameTime.Period.GetPeriodEndGameTime(actionAsOfTime);

                case PhaseConfirmAction confirmAction:
                    return confirmAction.GameTime.Period.GetPeriodEndGameTime(actionAsOfTime);

                case PhaseSetupAction setupAction:
                    var previousPeriod = this.gameSetup.Rules.GetPreviousPeriod(setupAction.GameTime.Period);
                    return previousPeriod != null
                        ? previousPeriod.GetPeriodEndGameTime(actionAsOfTime)
                        : setupAction.GameTime.Period.GetPeriodStartGameTime(actionAsOfTime);

                default:
                    return target.Previous.GameTime.Period.GetActionTime(phaseTime, actionAsOfTime);
            }


        }

        /// <summary>
        /// With one neighbour, the game-time gap is offset from that neighbour. For example, prev
        /// is at actual 15:00:00 and game time 10:00, next is null and gameTime is 12:00, giving
        /// 15:02:00. With both neighbours, gameTime is ignored and the midpoint is returned.
        /// </summary>
        private static DateTime CalculateInsertedActionActualTime(GameAction prev, GameAction next, TimeSpan gameTime)
        {
            if (next == null)
                return (prev.GameTime.ActualTimeUtc + (gameTime - prev.GameTime.Time));

            if (prev == null)
                return (next.GameTime.ActualTimeUtc + (gameTime - next.GameTime.Time));

            // This is half the wall-clock gap as a TimeSpan, not a number of seconds. For example,
            // neighbours at 15:00:00 and 15:00:10 give 5 seconds, so the result is 15:00:05.
            // Halving the ticks uses integer division.
            var timeDifferenceInSeconds =
                new TimeSpan(((next.GameTime.ActualTimeUtc - prev.GameTime.ActualTimeUtc).Ticks / 2));

            return prev.GameTime.ActualTimeUtc + timeDifferenceInSeconds;
        }

        /// <summary>
        /// Walks backwards through the log from the given action id and returns the nearest phase
        /// start, phase end or game start action. It returns null when none is found.
        /// </summary>
        IPhaseAction GetFirstOrDefaultPhaseStartOrEndActionFromGameAction(GameAction action)
        {
            return
                this.ActionLog.ReverseEnumerateFrom(action.Id)
                    .OfType<IPhaseAction>()
                    .FirstOrDefault(
                        a =>
                            a is PhaseStartedAction || a is PhaseEndAction || a is GameStart);
        }

        /// <summary>
        /// Maps a game time onto a period whose clock is usable. Live times come back unchanged.
        /// Proposed and Ended periods give that period's end at the same actual time. Confirmed
        /// periods give the previous period's end, or this period's start when there is none. Any
        /// other state falls through unchanged.
        /// </summary>
        private GameTime AdjustGameTimeIfInPeriodBreak(GameTime gameTime)
        {
            switch (gameTime.Period.State)
            {
                case PhaseState.Live:
                    // All is well
                    break;
                case PhaseState.Proposed: // Period not started yet, but will still be Live for the period break
                case PhaseState.Ended: // Period ended, but others still have not started
                    return gameTime.Period.GetPeriodEndGameTime(gameTime.ActualTimeUtc);
                case PhaseState.Confirmed: // Not yet live
                    var previousPeriod = this.gameSetup.Rules.GetPreviousPeriod(gameTime.Period);
                    return previousPeriod != null ? previousPeriod.GetPeriodEndGameTime(gameTime.ActualTimeUtc) :
                        this.gameSetup.Rules.GetPeriod(gameTime.Period.Id).GetPeriodStartGameTime(gameTime.ActualTimeUtc);
            }

            return gameTime;
        }

        private void ValidateEditedTimeForActionInPeriodBreak(GameAction action, GameTime oldGameTime, GameTime newGameTime)
        {
            // An action inside a phase break may be edited only if its game-clock Time stays the
            // same. Other parts of the game time may differ.
            if (ActionLog.IsActionInPhaseBreak(action) && oldGameTime.Time != newGameTime.Time)
                throw ErrorCodes.Time.ActionCannotBeMovedOutOfPhase.Exception(Resources.Fixture_MoveGameActions_Action_cannot_be_moved_out_of_phase_);
        }

        internal bool IsTeamMemberSentOff(Team team, int teamMemberId)
        {
            // A member counts as sent off if any booking in the log for that team and member is an
            // ejection.
            return this.ActionLog.OfType<Booking>().Any(b => b.Team == team && b.TeamMemberId == teamMemberId && b.IsEjection);
        }

        private void ValidateTeamMustBeSpecified(TeamId teamId)
        {
            // The team returned by RequireTeam is discarded. Only the lookup's own checks apply.
            RequireTeam(teamId);
        }

        private void ValidatePlayerIsActive(TeamId teamId, int playerId)
        {
            RequireTeam(teamId).ValidatePlayerIsActive(playerId);
        }

        private void ValidateActionTeam(TeamId teamId, int actionId)
        {
            if (ActionLog.GetGameAction<GameAction>(actionId).Team.Id != teamId)
                throw ErrorCodes.Teams.ActionDoesNotBelongToTeam.Exception(Resources.Fixture_ValidateActionTeam_Given_action_does_not_belong_to_the_specified_team_);
        }

        private void ValidateShotCanBeCausedByAction(int causedByActionId)
        {
            var cause = ActionLog.GetGameAction<GameAction>(causedByActionId);
            // Only a free kick or a corner is accepted as a shot's cause. Any other action type
            // throws.
            if (!(cause is FreeKick || cause is CornerAction))
                throw ErrorCodes.Shots.ShotCannotHappenDuringCurrentAction.Exception(Resources.Fixture_ValidateCanShotBeCauseByAction_Shot_cannot_happen_during_current_action_);
        }

        public void PutActionOnHold(int gameActionId)
        {
            // If the action is already on hold, no event is published, so repeated calls add
            // nothing to the event stream. The id must belong to an IHoldable action.
            if (ActionLog.GetGameActionAs<IHoldable>(gameActionId).IsOnHold)
                return;

            PublishEvent(new ActionOnHoldChangedEvent { GameActionId = gameActionId, IsOnHold = true });
        }

        public void ResumeActionOnHold(int gameActionId)
        {
            // Mirrors PutActionOnHold: if the action is not on hold, nothing is published.
            if (!ActionLog.GetGameActionAs<IHoldable>(gameActionId).IsOnHold)
                return;

            PublishEvent(new ActionOnHoldChangedEvent { GameActionId = gameActionId, IsOnHold = false });
        }

        private void HandleEvent(ActionOnHoldChangedEvent @event)
        {
            // This is the only place in this file where IsOnHold changes, so publishing the event
            // is what actually alters the action's state.
            ActionLog.GetGameActionAs<IHoldable>(@event.GameActionId).IsOnHold = @event.IsOnHold;
        }
    }

    /// <summary>
    /// Read-only pair of the actions either side of a log position. The time interpolation above
    /// handles either side being null.
    /// </summary>
    internal class AdjacentActions
    {
        public AdjacentActions(GameAction previous, GameAction next)
        {
            Previous = previous;
            Next = next;
        }

        public GameAction Previous { get; }
        public GameAction Next { get; }
    }
}
