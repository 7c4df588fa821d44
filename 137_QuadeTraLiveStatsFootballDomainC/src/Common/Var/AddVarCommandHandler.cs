/*
 * Adds a VAR review and then clears the fixture's VAR risk for the same moment. The base class
 * receives null in place of a validation.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Var
{
    internal class AddVarCommandHandler : FootballCommandHandlerBase<AddVarCommand>
    {
        public AddVarCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, null)
        {
        }

        protected override void Execute(AddVarCommand command, Fixture fixture)
        {
            fixture.AddVar(command.GameTime, command.TimeStampUtc);
            // The arguments come in the opposite order to AddVar: timestamp first, then game time.
            fixture.ClearVarRisk(command.TimeStampUtc, command.GameTime);
        }
    }
}
