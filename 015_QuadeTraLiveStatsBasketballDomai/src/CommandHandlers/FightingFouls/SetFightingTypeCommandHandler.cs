/*
 * Sets the fighting type on one fighting foul for a single person, who is identified by team,
 * person id and role.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.FightingFouls
{
    public sealed class SetFightingTypeCommandHandler : CommandHandlerBase<SetFightingTypeCommand>
    {
        public SetFightingTypeCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
            : base(repository)
        {
			
        }

        protected override void Execute(Fixture fixture, SetFightingTypeCommand command)
        {
            // Team, role and fighting type are translated into domain values, while the action id
            // and person id pass through as they are.
            fixture.SetFightingType(command.GameActionId, CommandModelTranslator.Translate(command.TeamId),
                command.PersonId, CommandModelTranslator.Translate(command.Role),
                CommandModelTranslator.Translate(command.FightingType));
        }
    }
}
