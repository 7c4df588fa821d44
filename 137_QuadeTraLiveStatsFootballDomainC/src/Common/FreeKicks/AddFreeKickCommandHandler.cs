/*
 * Records a new free kick for the command's team, after first giving that team possession of the
 * ball.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.FreeKicks
{
    internal class AddFreeKickCommandHandler : FootballCommandHandlerBase<AddFreeKickCommand>
    {
        public AddFreeKickCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AddFreeKickCommandValidation())
        {
        }

        protected override void Execute(AddFreeKickCommand command, Fixture fixture)
        {
            fixture.ChangeBallPossession(command.GameTime, command.TimeStampUtc, command.TeamId);

            // When a caused-by action id is present, the free kick is added linked to that action.
            // The early return stops AddFreeKick from also running, so each command records
            // exactly one free kick. Possession has already changed before either path.
            if (command.CausedByActionId.HasValue)
            {
                fixture.AddFreeKickFromAction(command.GameTime, command.TimeStampUtc, command.TeamId, command.CausedByActionId.Value);
                return;
            }

            fixture.AddFreeKick(command.GameTime, command.TimeStampUtc, command.TeamId);
        }
    }
}
