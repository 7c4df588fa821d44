/*
 * Validates assigning a pitch location to a corner. The current phase must be in progress. The
 * location must be present, and both its coordinates must pass In(0, 100).
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using System;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Corner
{
    internal class AssignCornerPitchLocationCommandValidation : FootballCommandValidation<AssignPitchCornerCommand>
    {
        public AssignCornerPitchLocationCommandValidation()
            : base()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
            // A method group works here because ValidatePitchCorner already has the (command,
            // fixture) shape that AddValidation accepts.
            AddValidation(ValidatePitchCorner);
        }

        public void ValidatePitchCorner(AssignPitchCornerCommand command, Fixture fixture)
        {
            // The null test comes first, so the short-circuiting || never reads X or Y of a
            // missing location. A single failing coordinate is enough to reject the whole
            // location.
            if (command.PitchLocation is null || !command.PitchLocation.X.In(0, 100) || !command.PitchLocation.Y.In(0, 100))
            {
                throw ErrorCodes.Corner.CornerLocationInvalid.Exception(Resources.ActionLogAggregate_ValidateCornerLocation_Only_corner_coordinates__0_and_100__are_possible_to_be_assigned_for_corner_);
            }
        }
    }
}
