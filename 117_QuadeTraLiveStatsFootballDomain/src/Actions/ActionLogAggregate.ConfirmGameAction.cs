/*
 * Confirms a logged game action. ConfirmGameAction validates the action, calls ResumeActionOnHold
 * for holdable actions and publishes a GameActionConfirmedEvent. The IsConfirmed flag itself is
 * set only by the matching HandleEvent.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;

namespace QuadeTra.LiveStats.Football.Domain.Actions;

internal partial class ActionLogAggregate : AggregateBase
{

    internal void ConfirmGameAction(int gameActionId, DateTime confirmTimeUtc)
    {
        // validation
        var gameAction = ActionLog.GetGameAction<GameAction>(gameActionId);

        // Runs before ResumeActionOnHold, so an action that cannot be confirmed, or is already
        // confirmed, throws without its hold being touched.
        ValidateActionCanBeConfirmed(gameAction as IConfirmable);

        if (gameAction is IHoldable)
        {
            ResumeActionOnHold(gameActionId);
        }

        var @event = new GameActionConfirmedEvent
        {
            GameActionId = gameActionId,
            ConfirmedAtUtc = confirmTimeUtc
        };

        PublishEvent(@event);
    }

    static void ValidateActionCanBeConfirmed(IConfirmable confirmable)
    {
        // The as cast above gives null for any action type that does not implement IConfirmable,
        // so this is the not-confirmable case.
        if (confirmable is null)
        {
            throw ErrorCodes.Confirmation.GameActionCannotBeConfirmed.Exception(Resources.Fixture_ConfirmGameAction_Game_action_cannot_be_confirmed_);
        }

        if (confirmable.IsConfirmed)
        {
            throw ErrorCodes.Confirmation.GameActionIsAlreadyConfirmed.Exception(Resources.Fixture_ConfirmGoal_Cannot_confirm_game_action__It_is_already_confirmed);
        }
    }

    private void HandleEvent(GameActionConfirmedEvent @event)
    {
        // validation
        var gameAction = ActionLog.GetGameAction<GameAction>(@event.GameActionId);

        // The type is checked again rather than cast, so a non-confirmable action is left
        // unchanged here instead of throwing.
        if (gameAction is IConfirmable confirmable)
        {
            confirmable.IsConfirmed = true;
        }
    }
}
