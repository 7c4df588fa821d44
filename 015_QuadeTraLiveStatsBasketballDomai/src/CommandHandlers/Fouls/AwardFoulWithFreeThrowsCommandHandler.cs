/*
 * Marks an existing foul as awarded with free throws and passes along the translated free throw
 * count.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls
{
    public sealed class AwardFoulWithFreeThrowsCommandHandler : CommandHandlerBase<AwardFoulWithFreeThrowsCommand>
    {
        public AwardFoulWithFreeThrowsCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
            : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, AwardFoulWithFreeThrowsCommand command)
        {
            // FreeThrowCount goes through the translator first, so the fixture receives the domain
            // form of the count and not the raw command value.
            fixture.AwardFoulWithFreeThrows(command.FoulId, CommandModelTranslator.Translate(command.FreeThrowCount));
        }
    }
}
