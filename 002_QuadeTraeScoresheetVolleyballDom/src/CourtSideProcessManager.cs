/*
 * Keeps court switches in step with the score. After each scoreboard update it decides, through
 * SendPendingCommand, whether to delete a court switch, add one, or do nothing. A protest or
 * challenge that reverses a decision right after a court switch gets that switch cancelled and
 * deleted first. Otherwise a switch is added when the points total reaches a multiple of the
 * ruleset's interval, no switch already exists at that total in the same gameset, and the score
 * has not already ended the set.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CourtSwitch;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers
{
    public class CourtSideProcessManager : ProcessManagerBase
    {
        public CourtSideProcessManager(ICommandSender commandSender, ISharedActionAggregator actionLogAggregator)
            : base(commandSender, actionLogAggregator)
        {
            actionLogAggregator.ScoreboardEvents.ScoreboardUpdated += HandleScoreboardUpdated;
        }

        private void HandleScoreboardUpdated(object sender, ScoreUpdatedEventArgs @event)
        {
            SendPendingCommand(@event, GetCommand);
        }

        private Command? GetCommand(BaseEventArgs args)
        {
            if (args is not ScoreUpdatedEventArgs @event)
            {
                return null;
            }

            // This check runs before the zero-points test, so the deletion happens whatever the
            // current total is.
            if (ShouldDeleteLastCourtSwitch(out var courtSwitchActionId))
            {
                return new CancelAndDeleteActionCommand
                {
                    Id = Guid.NewGuid(),
                    FixtureId = args.FixtureId,
                    UserId = nameof(CourtSideProcessManager),
                    CorrelationId = args.CorrelationId,
                    ActionId = courtSwitchActionId.Value
                };
            }

            var totalPoints = @event.Score.Sum();
            if (totalPoints == 0)
            {
                return null;
            }

            // The tiebreak flag and gameset number used for the interval and the duplicate check
            // come from the last score-changing action. With no such action, nothing is added.
            var lastScoreChangingAction = SharedValue.ActionLog.GetLastScoreChangingActionOrDefault();
            if (lastScoreChangingAction == null || !IsCourtSwitchRequired(lastScoreChangingAction, totalPoints))
            {
                return null;
            }

            // A point that finishes the set gets no switch, even at an interval total.
            if (SharedValue.GameScore.Scoreboard.Score.IsFinishedByScore(SharedValue.Gameset.CurrentGamesetNumber))
            {
                return null;
            }

            // The command carries the team now on the left, read from the court state of the last
            // action in the log.
            return new AddCourtSwitchCommand
            {
                Id = Guid.NewGuid(),
                FixtureId = args.FixtureId,
                UserId = nameof(CourtSideProcessManager),
                CorrelationId = args.CorrelationId,
                CurrentTeamOnLeft = SharedValue.ActionLog.Actions.Last.CourtState.TeamOnLeft
            };
        }

        private bool IsCourtSwitchRequired(IScoreChangingGameAction lastScoreChangingAction, int totalPoints)
        {
            // The tiebreak uses its own interval. For example, with an interval of 7 the totals 7,
            // 14 and 21 qualify and 8 does not.
            var isAtCourtSwitchThreshold = !lastScoreChangingAction.IsTiebreak
                ? totalPoints % GameRuleset.Ruleset.Point.TotalPointsForCourtSwitch == 0
                : totalPoints % GameRuleset.Ruleset.Point.TotalPointsForCourtSwitchOnTiebreak == 0;

            // Guards against a second switch at the same total in the same gameset, for instance
            // when the scoreboard is updated again without the total changing.
            var hasCourtSwitchAtSamePoints = SharedValue.ActionLog.Actions.Any(x
                    => x is CourtSwitchAction action && action.GamesetNumber == lastScoreChangingAction.GamesetNumber && action.Score.Sum() == totalPoints);

            return isAtCourtSwitchThreshold && !hasCourtSwitchAtSamePoints;
        }

        /// <summary>
        /// The NotNullWhen attribute lets the caller read the id's Value without a null check when
        /// this returns true.
        /// </summary>
        private bool ShouldDeleteLastCourtSwitch([NotNullWhen(true)] out Guid? courtSwitchId)
        {
            var actionLogValue = SharedValue.ActionLog;
            var lastGameAction = actionLogValue.Actions.Last;

            // Only a reverse-decision protest or challenge that sits directly after a court switch
            // in the log triggers the deletion.
            if (lastGameAction is ProtestAction { ProtestOutcome: ProtestOutcome.ReverseDecision }
                or ChallengeAction { PointOutcome: ChallengePointOutcome.ReverseDecision })
            {
                if (actionLogValue.GetPreviousGameAction(lastGameAction.Id) is CourtSwitchAction courtSwitchAction)
                {
                    courtSwitchId = courtSwitchAction.Id;
                    return true;
                }
            }

            courtSwitchId = null;
            return false;
        }
    }
}
