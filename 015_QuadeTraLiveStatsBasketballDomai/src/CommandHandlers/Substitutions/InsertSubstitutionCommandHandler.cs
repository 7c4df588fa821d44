/*
 * Inserts substitutions through the fixture using a translated position, the command's id and both
 * teams' players on court. The insert time is translated with the GameRules of the fixture just
 * loaded, so the translation depends on that fixture.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Substitutions
{
	public sealed class InsertSubstitutionCommandHandler : CommandHandlerBase<InsertSubstitutionCommand>
	{
		public InsertSubstitutionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, InsertSubstitutionCommand command)
		{
			fixture.InsertSubstitutions(
				CommandModelTranslator.Translate(command.Position),
				CommandModelTranslator.Translate(command.InsertTime, fixture.GameRules),
				command.Id,
				command.Team1PlayersOnCourt,
				command.Team2PlayersOnCourt);
		}
	}
}
