/*
 * Validates editing a corner by registering one CornerCommandValidation instance, so an edit gets
 * the shared taken-time and pitch-location checks. Unlike the add and insert corner validations,
 * it registers no phase check and no insertion-time check.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Corner
{
    internal class EditCornerCommandValidation : FootballCommandValidation<EditCornerCommand>
    {
        public EditCornerCommandValidation()
          : base()
        {
            AddValidation(new CornerCommandValidation<EditCornerCommand>());
        }

    }
}
