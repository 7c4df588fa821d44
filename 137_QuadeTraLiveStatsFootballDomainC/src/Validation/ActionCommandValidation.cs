/*
 * Base for validators of action commands: subclasses implement Validate and call the static
 * helpers. Each helper checks one rule, throws a coded exception when the rule is broken and
 * returns silently otherwise.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation
{
    public abstract class ActionCommandValidation<TCommand> : ICommandValidation<TCommand>
        where TCommand : Command, IActionCommand<GameAction>
    {
        public abstract void Validate(TCommand command, Fixture fixture);

        protected static void ValidateVar(Var var)
        {
            // A missing VAR record passes; only a VAR that is present without an Outcome is
            // rejected.
            if (var != null && var.Outcome == null)
            {
                throw ErrorCodes.VideoAssistantReferee.VARActionOutcomeNotRegistered.Exception(Resources.Fixture_InsertGoal_Cannot_add_an_action_with_VAR__but_without_VAR_outcome_);
            }
        }
        protected static void ValidateTakenTime(TimeSpan gameTime, TimeSpan takenGameTime)
        {
            // Equal times pass; a gameTime later than takenGameTime throws, e.g. 10:00 against
            // 09:59.
            if (gameTime > takenGameTime)
            {
                throw ErrorCodes.Time.InvalidComplexity.Exception(Resources.Fixture_EditCorner_Taken_game_time_cannot_be_before_conceded_game_time_);
            }
        }
        
        protected static void ValidateCornerLocation(Commands.Location pitchLocation)
        {
            // Null fails, and each coordinate must be 0 or 100 per In(100, 0), so only the four
            // corners pass: (100, 0) is accepted, while (50, 0) and (100, 50) throw.
            if (pitchLocation == null || (!pitchLocation.X.In(100, 0) || !pitchLocation.Y.In(100, 0)))
            {
                throw ErrorCodes.Corner.InvalidCornerPosition.Exception(Resources.ActionLogAggregate_ValidateCornerLocation_Only_corner_coordinates__0_and_100__are_possible_to_be_assigned_for_corner_);
            }
        }

        protected static void ValidatePitchLocation(Commands.Location pitchLocation)
        {
            // Only presence is checked here; any coordinate values are accepted.
            if (pitchLocation == null)
            {
                throw ErrorCodes.Game.InvalidPitchLocation.Exception(Resources.InvalidPitchLocation);
            }
        }
    }
}
