/*
 * Credits a second assist to a team and player on an existing goal, found by its game action id.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Goals
{
    internal class AddSecondAssistCommandHandler : FootballCommandHandlerBase<AddSecondAssistCommand>
    {
        /// <summary>
        /// Unlike most handlers here, the validation is taken from the constructor instead of being
        /// built in place.
        /// </summary>
        public AddSecondAssistCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<AddSecondAssistCommand> validation)
        : base(repository, validation)
        {
        }

        protected override void Execute(AddSecondAssistCommand command, Fixture fixture)
        {
            fixture.AddSecondAssist(command.GameActionId, command.TeamId, command.PlayerId);
        }
    }
}
