/*
 * Inserts a turnover at a translated position, with the insert time translated against the
 * fixture's GameRules. The team, player, location, type and steal player come from the command.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Turnovers
{
	public sealed class InsertTurnoverCommandHandler : CommandHandlerBase<InsertTurnoverCommand>
	{
		public InsertTurnoverCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, InsertTurnoverCommand command)
		{
			// A missing location stays null, and only a present location goes through the
			// translator.
			var updatedLocation = command.Location != null ? CommandModelTranslator.Translate(command.Location) : null;
			fixture.InsertTurnover(
				CommandModelTranslator.Translate(command.Position),
				CommandModelTranslator.Translate(command.InsertTime, fixture.GameRules),
				CommandModelTranslator.Translate(command.TeamId),
				command.PlayerId,
				updatedLocation,
				CommandModelTranslator.Translate(command.TurnoverType),
				command.StealPlayerId);
		}
	}
}
