/*
 * Inserts a new foul at a chosen place in the game action sequence. The command fields are
 * translated into domain values first, with the foul type adjusted by the fixture's
 * disqualification rule for the person and role.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls
{
	public sealed class InsertFoulCommandHandler : CommandHandlerBase<InsertFoulCommand>
	{
		public InsertFoulCommandHandler(
			IAggregateRepository<Fixture, string> repository
			)
			: base(repository)
		{
			
		}

        protected override void Execute(Fixture fixture, InsertFoulCommand command)
        {
            // The location is optional. When it is null, the translator is skipped and the foul is
            // inserted without a location.
            var location = command.Location != null ? CommandModelTranslator.Translate(command.Location) : null;

            var personRoleDto = CommandModelTranslator.Translate(command.PersonRole);
            // The role is translated once and used both for choosing the foul type and for the
            // InsertFoul call, so the two always agree.
            var foulTypeDto = fixture.GetAppropriateDisqualificationFoulType(
                CommandModelTranslator.Translate(command.FoulType), command.PersonId, personRoleDto);

            // The insert time is translated with the fixture's GameRules. The person id, the
            // fouled player id and the compensation flag pass through unchanged.
            fixture.InsertFoul(
                CommandModelTranslator.Translate(command.Position),
                CommandModelTranslator.Translate(command.InsertTime, fixture.GameRules),
                location,
                CommandModelTranslator.Translate(command.TeamId),
                command.PersonId,
                personRoleDto,
                foulTypeDto,
                CommandModelTranslator.Translate(command.FreeThrowCount),
                command.FoulOnPlayerId,
                command.IsCompensated);
        }
	}
}
