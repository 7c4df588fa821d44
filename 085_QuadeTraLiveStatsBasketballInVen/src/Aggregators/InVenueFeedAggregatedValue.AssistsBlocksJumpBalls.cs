/*
 * Turns block, assist and jump-ball event DTOs into feed action messages, plus a team-foul update
 * on the last status message. Every handler except UpdateFouls runs under _sync. Edit and
 * follow-up handlers first look up an existing message with CloneActionMessageByDomainId and do
 * nothing when it is absent. New messages that belong to a shot or jump ball are passed to
 * RegisterActionMessage with that parent as a third argument. Changed messages are registered
 * again under their own id. Only the jump-ball registered and inserted handlers also record the
 * action in _gameActionLog.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Extensions;
using ActionType=QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts.ActionType;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators
{
    public sealed partial class InVenueFeedAggregatedValue : AggregatedValueBase
    {
        /// <summary>
        /// Free-throw count qualifiers for one, two and three shots, in ascending order.
        /// </summary>
        private static readonly ActionQualifier[] _freeThrowQualifiers = new[]
        {
            ActionQualifier.OneFreeThrow,
            ActionQualifier.TwoFreeThrow,
            ActionQualifier.ThreeFreeThrow
        };

        /// <summary>
        /// Row i lists the attempt subtypes for a set of i+1 free throws, matching
        /// _freeThrowQualifiers by position; for example, row 1 is FirstOfTwo, SecondOfTwo for
        /// TwoFreeThrow.
        /// </summary>
        private static readonly ActionSubType[][] _freeThrowTypeIndex = new[]
        {
            new[] { ActionSubType.FirstOfOne },
            new[] { ActionSubType.FirstOfTwo, ActionSubType.SecondOfTwo },
            new[] { ActionSubType.FirstOfThree, ActionSubType.SecondOfThree, ActionSubType.ThirdOfThree }
        };

        public void ApplyBlockRegistered(BlockRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                // When the blocked field goal is unknown, the whole event is dropped without
                // creating a block message.
                var fieldGoalActionMessage = CloneActionMessageByDomainId(eventDto.FieldGoalId);
                if (fieldGoalActionMessage != null)
                {
                    var blockActionMessage = CreateActionMessage(ActionType.Block);
                    // The block is credited to the team opposing the shooter.
                    blockActionMessage.TeamNumber = GetOpponentTeam(fieldGoalActionMessage.TeamNumber);
                    // The null-forgiving operator relies on GetOpponentTeam returning a team here,
                    // since the player is resolved within that team.
                    blockActionMessage.Pno = GetPlayerPno(blockActionMessage.TeamNumber!.Value, eventDto.PlayerId);
                    // The block takes the shot's game time rather than a time from the event.
                    blockActionMessage.SetGameTime(fieldGoalActionMessage);

                    RegisterActionMessage(
                        blockActionMessage,
                        eventDto.GameActionId,
                        fieldGoalActionMessage);

                    // The shot is flagged Blocked and marked edited with its existing message id.
                    // It is then registered again under FieldGoalId so that the stored shot
                    // carries the change.
                    fieldGoalActionMessage.AddQualifier(ActionQualifier.Blocked);
                    fieldGoalActionMessage.SetEdited(eventDto.UtcEventTime, fieldGoalActionMessage.MessageId);

                    RegisterActionMessage(
                        fieldGoalActionMessage,
                        eventDto.FieldGoalId);
                }
            }
        }

        public void ApplyAssistEdited(AssistEditedEventDto eventDto)
        {
            lock (_sync)
            {
                var assistActionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                // The parent shot is looked up only when the assist itself exists; if either is
                // missing, the edit is ignored.
                var fieldGoalActionMessage = assistActionMessage == null ? null : CloneParentActionMessage(assistActionMessage);

                if (assistActionMessage != null && fieldGoalActionMessage != null)
                {
                    // The team is taken again from the shot, so the edited assist stays with the
                    // shooting team even if the player changes.
                    assistActionMessage.TeamNumber = fieldGoalActionMessage.TeamNumber;
                    assistActionMessage.Pno = GetPlayerPno(assistActionMessage.TeamNumber!.Value, eventDto.PlayerId);
                    assistActionMessage.SetGameTime(fieldGoalActionMessage);
                    assistActionMessage.SetEdited(eventDto.UtcEventTime, assistActionMessage.MessageId);

                    RegisterActionMessage(
                        assistActionMessage,
                        eventDto.GameActionId);
                }
            }
        }

        public void ApplyAssistRegistered(AssistRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                // An assist is built only when the referenced shot exists. It then inherits that
                // shot's team and game time.
                var fieldGoalActionMessage = CloneActionMessageByDomainId(eventDto.ShotId);
                if (fieldGoalActionMessage != null)
                {
                    var assistActionMessage = CreateActionMessage(ActionType.Assist);
                    assistActionMessage.TeamNumber = fieldGoalActionMessage.TeamNumber;
                    assistActionMessage.Pno = GetPlayerPno(assistActionMessage.TeamNumber!.Value, eventDto.PlayerId);
                    assistActionMessage.SetGameTime(fieldGoalActionMessage);

                    RegisterActionMessage(
                        assistActionMessage,
                        eventDto.GameActionId,
                        fieldGoalActionMessage);
                }
            }
        }

        public void ApplyJumpBallSituationEdited(JumpBallSituationEditedEventDto eventDto)
        {
            lock (_sync)
            {
                var existingActionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (existingActionMessage != null)
                {
                    // Only the subtype and game time are replaced. The time is applied under the
                    // rules currently in force.
                    existingActionMessage.SubType = eventDto.Reason.ToActionSubType();
                    existingActionMessage.SetGameTime(eventDto.GameTime, _currentRules);
                    existingActionMessage.SetEdited(eventDto.GameTime.ActualTimeUtc, existingActionMessage.MessageId);

                    RegisterActionMessage(existingActionMessage, eventDto.GameActionId);
                }
            }
        }

        public void ApplyJumpBallSituationRegistered(JumpBallSituationRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                // Unlike ApplyJumpBallSituationInserted, no team is assigned when the situation is
                // first registered.
                var actionMessage = CreateActionMessage(ActionType.JumpBall, eventDto.Reason.ToActionSubType(), eventDto.GameTime);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);

                // Registered situations are appended to the end of the game action log.
                _gameActionLog.AddGameAction(eventDto.GameActionId);
            }
        }
        
        public void ApplyJumpBallSituationInserted(JumpBallSituationInsertedEventDto eventDto)
        {
            lock (_sync)
            {
                // The status time is moved forward before the message is built.
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                // The new message is placed relative to the action named in the insert position.
                var actionMessage = CreateInsertedActionMessage(ActionType.JumpBall, eventDto.Reason.ToActionSubType(), eventDto.Position.GameActionId, eventDto.GameTime);
                actionMessage.TeamNumber = eventDto.BallAwardedTeamId.ToDataContractFormat();
                actionMessage.SetInserted(eventDto.UtcEventTime);

                RegisterActionMessage(
                    actionMessage, 
                    eventDto.GameActionId);

                // The log inserts the action at the given position instead of appending it.
                _gameActionLog.InsertGameAction(eventDto.GameActionId, eventDto.Position);
            }
        }

        public void ApplyJumpBallRecovered(JumpBallRecoveredEventDto eventDto)
        {
            lock (_sync)
            {
                var jumpBallMessage = CloneActionMessageByDomainId(eventDto.GameActionId);

                if (jumpBallMessage != null)
                {
                    // One recovery yields two child messages of the jump ball, each under its own
                    // id: Won for the winner and Lost for the other team.
                    var recoveredActionMessage = CreateActionMessage(ActionType.JumpBall, DataContracts.ActionSubType.Won, eventDto.GameTime);
                    recoveredActionMessage.TeamNumber = eventDto.WinnerTeamId.ToDataContractFormat();
                    RegisterActionMessage(recoveredActionMessage, eventDto.JumpBallWonId, jumpBallMessage);

                    var notRecoveredActionMessage = CreateActionMessage(ActionType.JumpBall, DataContracts.ActionSubType.Lost, eventDto.GameTime);
                    // The losing team is derived from the winner, so both sides come from a single
                    // WinnerTeamId.
                    notRecoveredActionMessage.TeamNumber = GetOpponentTeam(recoveredActionMessage.TeamNumber);
                    RegisterActionMessage(notRecoveredActionMessage, eventDto.JumpBallLostId, jumpBallMessage);
                }
            }
        }

        public void ApplyJumpBallRegistered(JumpBallRegisteredEventDto eventDto)
        {
            lock (_sync)
            {
                // A plain jump-ball registration is always recorded as a start-of-period jump
                // ball.
                var jumpBallMessage = CreateActionMessage(ActionType.JumpBall, DataContracts.ActionSubType.StartPeriod, eventDto.GameTime);

                RegisterActionMessage(jumpBallMessage, eventDto.GameActionId);

                _gameActionLog.AddGameAction(eventDto.GameActionId);
            }
        }

        public void UpdateFouls(CalculatedFoulsModel calculatedFoulsModel)
        {
            // Scores index 0 holds team 1 and index 1 holds team 2. Unlike the other handlers,
            // this write does not take _sync.
            _lastStatusMessage.Scores[0].TeamFouls = calculatedFoulsModel.Team1FoulsCount;
            _lastStatusMessage.Scores[1].TeamFouls = calculatedFoulsModel.Team2FoulsCount;
        }
    }
}
