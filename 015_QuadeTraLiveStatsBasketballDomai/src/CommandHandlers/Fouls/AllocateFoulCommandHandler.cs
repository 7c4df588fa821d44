/*
 * Assigns an existing foul to a person, who is identified by id and translated role.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls
{
    public sealed class AllocateFoulCommandHandler : CommandHandlerBase<AllocateFoulCommand>
    {
        public AllocateFoulCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
            : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, AllocateFoulCommand command)
        {
            // The foul id and person id pass through unchanged, and only the role is translated
            // into its domain value.
            fixture.AllocateFoulToPerson(command.FoulId, command.PersonId,
                CommandModelTranslator.Translate(command.PersonRole));
        }
    }
}
