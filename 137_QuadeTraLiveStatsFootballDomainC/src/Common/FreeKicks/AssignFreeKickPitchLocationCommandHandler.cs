/*
 * Sets the pitch location of an existing free kick, found by its game action id. The handler's own
 * AssignFreeKickPitchLocationCommandValidation instance is given to the base constructor.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.FreeKicks
{
    internal class AssignFreeKickPitchLocationCommandHandler : FootballCommandHandlerBase<AssignFreeKickPitchLocationCommand>
    {
        public AssignFreeKickPitchLocationCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignFreeKickPitchLocationCommandValidation())
        {
        }

        protected override void Execute(AssignFreeKickPitchLocationCommand command, Fixture fixture)
        {
            // CommandTranslator.Translate turns the command's PitchLocation into the type that
            // AssignFreeKickLocation takes. The fixture never receives the command's location
            // object itself.
            fixture.AssignFreeKickLocation(command.GameActionId, CommandTranslator.Translate(command.PitchLocation));
        }
    }
}
