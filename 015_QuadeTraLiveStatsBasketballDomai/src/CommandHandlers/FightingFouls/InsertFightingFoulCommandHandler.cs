/*
 * Inserts a fighting foul at a chosen place in the game action sequence by translating the
 * command's position and insert time into domain values.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.FightingFouls
{
	public sealed class InsertFightingFoulCommandHandler : CommandHandlerBase<InsertFightingFoulCommand>
	{
		public InsertFightingFoulCommandHandler(
			IAggregateRepository<Fixture, string> repository
			)
			: base(repository)
		{
			
		}

		protected override void Execute(Fixture fixture, InsertFightingFoulCommand command)
		{
            // The insert time is translated with the fixture's own GameRules, so the same command
            // may map differently under another ruleset.
            fixture.InsertFightingFoul(
                CommandModelTranslator.Translate(command.Position),
                CommandModelTranslator.Translate(command.InsertTime, fixture.GameRules)
                );
		}
	}
}
