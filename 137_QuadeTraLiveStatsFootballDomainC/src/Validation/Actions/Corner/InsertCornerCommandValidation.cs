/*
 * Validates inserting a corner by registering three checks with the base. They are insertion time,
 * the shared corner rule for taken time and pitch location, and a period-break insertion check,
 * each typed on CornerAction where generic.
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
    internal class InsertCornerCommandValidation : FootballCommandValidation<InsertCornerCommand>
    {
        public InsertCornerCommandValidation()
          : base()
        {
            // Registered before the period-break check. The free kick insert validation registers
            // these same two generic checks in the opposite order.
            AddValidation(new InsertActionTimeValidation<CornerAction>());
            AddValidation(new CornerCommandValidation<InsertCornerCommand>());
            AddValidation(new InsertIntoPeriodBreakValidation<CornerAction>());
        }

    }
}
