/*
 * Adds a person to a fight or removes them from it, depending on the command's IsParticipating
 * flag.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.FightingFouls
{
    public sealed class UpdateFightParticipantCommandHandler : CommandHandlerBase<UpdateFightParticipantCommand>
    {
        public UpdateFightParticipantCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
            : base(repository)
        {
			
        }

        protected override void Execute(Fixture fixture, UpdateFightParticipantCommand command)
        {
            // The flag only decides which fixture method is called, and the two branches receive
            // identical arguments.
            if (command.IsParticipating)
            {
                // True adds the person to the fight, who is identified by action id, translated
                // team, person id and translated role.
                fixture.AddFightParticipant(command.GameActionId, CommandModelTranslator.Translate(command.TeamId),
                    command.PersonId, CommandModelTranslator.Translate(command.Role));
            }
            else
            {
                // False removes the same person from the same fight.
                fixture.RemoveFightParticipant(command.GameActionId, CommandModelTranslator.Translate(command.TeamId),
                    command.PersonId, CommandModelTranslator.Translate(command.Role));
            }
        }
    }
}
