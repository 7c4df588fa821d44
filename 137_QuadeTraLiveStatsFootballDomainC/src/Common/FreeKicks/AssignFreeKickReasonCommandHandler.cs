/*
 * Sets the reason on an existing free kick, found by its game action id. It uses a validation
 * instance that the handler builds itself.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.FreeKicks
{
    internal class AssignFreeKickReasonCommandHandler : FootballCommandHandlerBase<AssignFreeKickReasonCommand>
    {
        public AssignFreeKickReasonCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignFreeKickReasonCommandValidation())
        {
        }

        protected override void Execute(AssignFreeKickReasonCommand command, Fixture fixture)
        {
            // Reason is passed through as given, with no translation, unlike the location handlers
            // here.
            fixture.AssignFreeKickReason(command.GameActionId, command.Reason);
        }
    }
}
