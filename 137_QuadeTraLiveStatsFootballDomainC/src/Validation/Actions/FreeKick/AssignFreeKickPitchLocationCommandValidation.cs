/*
 * Validates assigning a free kick's pitch location with one rule: the current phase must be in
 * progress. Unlike the corner variant, the location value itself is not checked here.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick
{
    internal class AssignFreeKickPitchLocationCommandValidation : FootballCommandValidation<AssignFreeKickPitchLocationCommand>
    {
        public AssignFreeKickPitchLocationCommandValidation()
          : base()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
