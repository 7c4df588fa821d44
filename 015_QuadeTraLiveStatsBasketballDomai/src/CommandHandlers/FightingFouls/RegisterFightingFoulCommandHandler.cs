/*
 * Records a fighting foul at the clock time carried by the command, with the translation done by
 * an extension method.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.FightingFouls
{
    public sealed class RegisterFightingFoulCommandHandler : CommandHandlerBase<RegisterFightingFoulCommand>
    {
        public RegisterFightingFoulCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
            : base(repository)
        {
		
        }

        protected override void Execute(Fixture fixture, RegisterFightingFoulCommand command)
        {
            // The clock time is the only value the fixture receives here, and it is translated
            // before the call.
            fixture.RegisterFightingFoul(command.ClockTime.Translate());
        }
    }
}
