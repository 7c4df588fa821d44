/*
 * Records a technical foul from its clock time, team and foul type.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls
{
    public sealed class RegisterTechnicalFoulCommandHandler : CommandHandlerBase<RegisterTechnicalFoulCommand>
    {
        public RegisterTechnicalFoulCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
            : base(repository)
        {
			
        }

        protected override void Execute(Fixture fixture, RegisterTechnicalFoulCommand command)
        {
            // Clock time and team are translated with extension methods, while the foul type uses
            // the translator class directly.
            fixture.RegisterTechnicalFoul(command.ClockTime.Translate(),
                command.TeamId.Translate(), CommandModelTranslator.Translate(command.FoulType));
        }

    }
}
