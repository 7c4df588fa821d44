/*
 * Records a new foul from its clock time, team, foul type and optional location, translating each
 * value before the fixture call.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls
{
    public sealed class RegisterFoulCommandHandler : CommandHandlerBase<RegisterFoulCommand>
    {
        public RegisterFoulCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
            : base(repository)
        {
			
        }

        protected override void Execute(Fixture fixture, RegisterFoulCommand command)
        {
            // Clock time, team and foul type are translated with extension methods, while the
            // location uses the translator directly. A null location is passed on as null and is
            // not translated.
            fixture.RegisterFoul(command.ClockTime.Translate(),
                command.TeamId.Translate(),
                command.FoulType.Translate(),
                command.Location != null
                    ? CommandModelTranslator.Translate(command.Location)
                    : null
            );
        }
    }
}
