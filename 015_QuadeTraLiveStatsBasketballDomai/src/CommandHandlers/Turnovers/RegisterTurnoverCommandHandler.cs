/*
 * Registers a turnover from a translated clock time and team plus an optional location. Unlike the
 * insert and edit handlers, it passes no player, turnover type or steal player.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Turnovers
{
	public class RegisterTurnoverCommandHandler : CommandHandlerBase<RegisterTurnoverCommand>
	{
		public RegisterTurnoverCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, RegisterTurnoverCommand command)
		{
			// A null location is passed on as null instead of being translated.
			var updatedLocation = command.Location != null ? CommandModelTranslator.Translate(command.Location) : null;
			fixture.RegisterTurnover(CommandModelTranslator.Translate(command.ClockTime), CommandModelTranslator.Translate(command.TeamId), updatedLocation);
		}
	}
}
